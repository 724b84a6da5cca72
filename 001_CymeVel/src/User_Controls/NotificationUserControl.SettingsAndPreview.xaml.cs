/*
 * This partial class runs the settings, preview and tab-driven parts of a notification screen.
 * Checkbox and radio handlers show or collapse groups of controls based on their current checked
 * state. Tab-selection handlers record which template or preview tab is active, fill in default
 * dates and start data loads. Several methods start asynchronous service calls, and their
 * completion handlers fill preview panes or rebind lists. The application's ClientData flags and
 * the _clientNotifySettingsChanged field are shared: the update button writes both, and the Live
 * Processing tab reads the flags, resets its date and then clears the field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SVModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {

        /// <summary>
        /// The body is empty, so checking this box has no effect through this code-behind.
        /// </summary>
        private void checkBoxSchEnabled_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The body is empty, so unchecking the box does nothing here either.
        /// </summary>
        private void checkBoxSchEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Both the Checked and Unchecked events go through one helper, which reads the button's
        /// current state. The sender must be a RadioButton, because the as-cast gives null
        /// otherwise and the helper dereferences it.
        /// </summary>
        private void checkBoxSchWeekly_Checked(object sender, RoutedEventArgs e)
        {
            ProcessWeeklyCheckBox(sender as RadioButton);
        }

        private void checkBoxSchWeekly_Unchecked(object sender, RoutedEventArgs e)
        {
            ProcessWeeklyCheckBox(sender as RadioButton);
        }

        /// <summary>
        /// Shows the seven day-of-week checkboxes while the weekly option is selected and collapses
        /// them when it is not. IsChecked.Value throws if IsChecked is null, so this expects a
        /// two-state button.
        /// </summary>
        private void ProcessWeeklyCheckBox(RadioButton radioButton)
        {
            if (radioButton.IsChecked.Value)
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
                // Collapsed rather than Hidden, so the day checkboxes give up their layout space
                // when the weekly option is off.
                ckbxSchSunday.Visibility = Visibility.Collapsed;
                ckbxSchMonday.Visibility = Visibility.Collapsed;
                ckbxSchTuesday.Visibility = Visibility.Collapsed;
                ckbxSchWednesday.Visibility = Visibility.Collapsed;
                ckbxSchThursday.Visibility = Visibility.Collapsed;
                ckbxSchFriday.Visibility = Visibility.Collapsed;
                ckbxSchSaturday.Visibility = Visibility.Collapsed;

            }
        }


        /// <summary>
        /// Both directions share LiveProcessingCheckBox, which reads the box's current IsChecked
        /// value instead of relying on which event fired.
        /// </summary>
        private void checkBoxUseDefault_Checked(object sender, RoutedEventArgs e)
        {
                LiveProcessingCheckBox(sender as CheckBox);
        }

        private void checkBoxUseDefault_Unchecked(object sender, RoutedEventArgs e)
        {
                LiveProcessingCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// When checked, hides the template-selection panel, its info element and the
        /// saved-template combo box; when unchecked, shows all three.
        /// </summary>
        private void LiveProcessingCheckBox(CheckBox checkBox)
        {
            // Returns early while the panel field is still null, which can happen if the event
            // fires during InitializeComponent before later elements are assigned.
            if (spSelectAnyLiveProcessingTemplate == null)
                return;

            // Read outside the try block, so a null IsChecked throws from here and is not absorbed
            // by the catch below.
            var check = checkBox.IsChecked.Value;
            
            try
            {

                // Checked means the default template is used, so every control for picking another
                // template is hidden together.
                if (check)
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
            catch
            {
            }
        }

        /// <summary>
        /// Both directions go through one helper, which acts on the box's current checked state.
        /// </summary>
        private void previewCheckBoxUseDefault_Checked(object sender, RoutedEventArgs e)
        {
              PreviewUseDefaultTemplateCheckBox(sender as CheckBox);
        }

        private void previewCheckBoxUseDefault_Unchecked(object sender, RoutedEventArgs e)
        {
              PreviewUseDefaultTemplateCheckBox(sender as CheckBox);
        }


        /// <summary>
        /// When checked, hides the template picker and its clear button, drops any saved-template
        /// selection, labels the box, and, if trips are selected, asks for a preview built with the
        /// "Default" template. When unchecked, shows the picker again and blanks the label and the
        /// template name and description fields, but starts no preview request.
        /// </summary>
        private void PreviewUseDefaultTemplateCheckBox(CheckBox checkBox)
        {
            // Same early-return guard as the live-processing helper, for calls made before the
            // picker panel field exists.
            if (spSelectAnyPreviewTemplate == null)
                return;

            var check = checkBox.IsChecked.Value;
            try
            {
                if (check)
                {
                    spSelectAnyPreviewTemplate.Visibility = Visibility.Collapsed;
                    buttonNullSelectedPreviewTemplate.Visibility = Visibility.Collapsed;
                    // Clearing the selection keeps the combo box from showing a saved template
                    // while the default one is in use.
                    cboPreviewSavedTemplates.SelectedItem = null;
                    this.checkBoxPreviewUseDefaultTemplate.Content = "Use default template";

                    // A preview request is sent only when at least one trip is selected; with zero
                    // trips the panes keep their previous content.
                    if (_selectedCustomerTrips.Count > 0)
                    {
                        // Passes the literal template name "Default"; the results come back
                        // through client_GetNotifyPreviewCompleted.
                        UpdatePreviewPanes("Default");
                    }
                }
                else
                {
                    spSelectAnyPreviewTemplate.Visibility = Visibility.Visible;
                    // The label text is cleared while the picker is visible, so the caption reads
                    // "Use default template" only in the checked state.
                    this.checkBoxPreviewUseDefaultTemplate.Content = "";
                    txtTemplateName.Text = "";
                    txtTemplateDescription.Text = "";
                }
            }
            catch(Exception x)
            {
                // Exceptions from either branch stop here and are not rethrown; the stack-trace
                // string is built and then discarded.
                x.StackTrace.ToString();
            }
        }

        /// <summary>
        /// When checked, collapses the from/to history date pickers and their labels; when
        /// unchecked, shows all four again. It reads IsChecked.Value, so the box must not be in the
        /// null state.
        /// </summary>
        private void ProcessHistoryCheckBox(CheckBox checkBox)
        {
            if (checkBox.IsChecked.Value)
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
        /// Copies the listed fields from cust onto the object behind the first selected grid row,
        /// changing it in place so the row keeps the same instance. Any field not listed here keeps
        /// its grid value.
        /// </summary>
        protected void CopyUpdatedCustToGridCust(SVModel.Customer cust)
        {
            // Requires at least one selected row, otherwise indexing throws; the item must be an
            // SVModel.Customer, otherwise the cast throws.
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
   
        /// <summary>
        /// Only when notifications are enabled for the client, pushes the four ClientData flags
        /// (voice, text, email, ATR) into the matching checkboxes; otherwise the boxes are left as
        /// they are. SetCurrentValue changes the value without replacing any binding set on
        /// IsChecked.
        /// </summary>
        private void updateNotificationEnabledUI()
        {
            if (((App)Application.Current).ClientData.IsNotificationsEnabled)
            {
                checkBoxPhoneEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, ((App)Application.Current).ClientData.VoiceNotify);
                checkBoxTextEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, ((App)Application.Current).ClientData.TextNotify);
                checkBoxEmailEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, ((App)Application.Current).ClientData.EmailNotify);
                checkBoxAtrEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, ((App)Application.Current).ClientData.AtrNotify);
            }
        }

        /// <summary>
        /// Updates the client notification settings
        /// </summary>
        private void btnUpdateClientNotifySettings_Click(object sender, RoutedEventArgs e)
        {
            //based on check box, update client setting
            if (isInitFinished)
            {
                // One service client serves all four possible updates, and each changed setting
                // becomes its own asynchronous call.
                Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
                try
                {
                    // A bool? compared with a bool: a null box compares unequal, then
                    // IsChecked.Value throws, the catch below absorbs it, and the remaining
                    // settings are not sent.
                    if ((checkBoxPhoneEnabled.IsChecked != ((App)Application.Current).ClientData.VoiceNotify))
                    {
                        ((App)Application.Current).ClientData.VoiceNotify = checkBoxPhoneEnabled.IsChecked.Value;
                        // ClientData is updated just above, before the asynchronous call starts
                        // and without waiting for its outcome. A completion handler is attached
                        // before each call.
                        svClient.UpdateNotifySettingCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateNotifySettingsCompleted);
                        // Sends the token, the client id, the VOICE type and the new value; the
                        // blocks below do the same with EMAIL, SMS and ATR.
                        svClient.UpdateNotifySettingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, SVClient.UpdateNotificationType.VOICE, checkBoxPhoneEnabled.IsChecked.Value);
                        // This flag drives the message below and tells the Live Processing tab to
                        // reset its date on the next visit.
                        _clientNotifySettingsChanged = true;
                    }

                    // Same compare-update-send pattern as the voice block, for the email setting.
                    if ((checkBoxEmailEnabled.IsChecked != ((App)Application.Current).ClientData.EmailNotify))
                    {
                        ((App)Application.Current).ClientData.EmailNotify = checkBoxEmailEnabled.IsChecked.Value;
                        svClient.UpdateNotifySettingCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateNotifySettingsCompleted);
                        svClient.UpdateNotifySettingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, SVClient.UpdateNotificationType.EMAIL, checkBoxEmailEnabled.IsChecked.Value);
                        _clientNotifySettingsChanged = true;
                    }

                    // Same pattern for the text setting, sent with the SMS notification type.
                    if ((checkBoxTextEnabled.IsChecked != ((App)Application.Current).ClientData.TextNotify))
                    {
                        ((App)Application.Current).ClientData.TextNotify = checkBoxTextEnabled.IsChecked.Value;
                        svClient.UpdateNotifySettingCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateNotifySettingsCompleted);
                        svClient.UpdateNotifySettingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, SVClient.UpdateNotificationType.SMS, checkBoxTextEnabled.IsChecked.Value);
                        _clientNotifySettingsChanged = true;
                    }

                    // Same pattern for the ATR setting.
                    if ((checkBoxAtrEnabled.IsChecked != ((App)Application.Current).ClientData.AtrNotify))
                    {
                        ((App)Application.Current).ClientData.AtrNotify = checkBoxAtrEnabled.IsChecked.Value;
                        svClient.UpdateNotifySettingCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateNotifySettingsCompleted);
                        svClient.UpdateNotifySettingAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, SVClient.UpdateNotificationType.ATR, checkBoxAtrEnabled.IsChecked.Value);
                        _clientNotifySettingsChanged = true;
                    }
                }
                catch
                {
                }
            }
            // Checked outside the isInitFinished block. The flag stays true until the Live
            // Processing tab clears it, so after one change, later clicks with no change still
            // show the message until that tab is opened.
            if (_clientNotifySettingsChanged)
            {
                // Shown as soon as the calls have been started, before any completion handler
                // runs.
                MessageBox.Show("Updated the global notification settings.");
            }
        }

        /// <summary>
        /// Update notification settings are updated
        /// </summary>
        private void client_UpdateNotifySettingsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// After a schedule update completes, requests the schedule list again without looking at
        /// e.Error.
        /// </summary>
        private void client_UpdateNotificationScheduleCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            BindNotificationSchedules();
        }

        /// <summary>
        /// The completion arguments are turned into a string that is not used, so the outcome of
        /// the test email does not change the UI.
        /// </summary>
        private void client_SendTestEmailNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        private void client_SendEmailNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        private void client_SendAllNotificationsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Reads the preview strings by position: 0 is the email subject, 1 the email body, 2 the
        /// voice text, 3 the text message, 4 the facility email subject, 5 the facility email body.
        /// Entries past index 5 are ignored, and if fewer come back, the later panes keep their old
        /// content. _allPreviewNotifications is replaced with an empty list on every completion,
        /// including failed ones.
        /// </summary>
        private void client_GetNotifyPreviewCompleted(object sender, GetNotifyPreviewCompletedEventArgs e)
        {
            _allPreviewNotifications = new List<string>();
            int i = 0;
            // Updates the panes only when there is no transport error, the service's errorMsg is
            // empty and a result list exists; otherwise every pane stays unchanged.
            if (e.Error == null && string.IsNullOrEmpty(e.errorMsg) && e.Result != null)
            {
                foreach (string notice in e.Result)
                {
                    if (i == 0)
                    {
                        txtNoteEmailSubjectPreview.Text = notice;
                    }
                    else if (i == 1)
                    {
                        // The email body is passed to NavigateToString, so it is shown as page
                        // content rather than as plain text.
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
                    // Incremented once per element, so i always equals the element's position in
                    // the result.
                    i++;

                }
            }
        }

        private void client_SendTestVoiceNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        private void client_SendTestSMSNotificationCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Records the active preview tab from the selected tab's header text. Headers other than
        /// the four listed leave activePreviewTab unchanged. Unlike the setup handler, it does not
        /// check whether the selected tab is null.
        /// </summary>
        private void tcNotificationsPreview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from controls inside the tabs, so only events raised by
            // the preview tab control itself are handled; others would make the TabItem cast fail.
            if (e.OriginalSource == this.tcNotificationPreview)
            {
                // This if statement is very important! It prevents infinite recursion and crashing.

                TabItem tab = (TabItem)((TabControl)sender).SelectedItem;

                switch (tab.Header.ToString())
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
        }

        /// <summary>
        /// Gathers the GUID of every selected trip and starts one report-service preview request
        /// with the given template name and an empty customer template. The panes are filled later
        /// by client_GetNotifyPreviewCompleted.
        /// </summary>
        private void UpdatePreviewPanes(string usePreviewTemplate)
        {
            ObservableCollection<Guid> tripUIDs = new ObservableCollection<Guid>();
            string customerTemplate = string.Empty;

            // The foreach casts each element to SchTrip, so any other element type throws
            // InvalidCastException.
            foreach (CymeVel.Model.SchTrip custTrip in _selectedCustomerTrips)
            {
                tripUIDs.Add(custTrip.TripGUID);
            }

            ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
            client.GetNotifyPreviewCompleted += new EventHandler<GetNotifyPreviewCompletedEventArgs>(client_GetNotifyPreviewCompleted);
            // Sends the token, the client id, the trip GUIDs, the template name (for example
            // "Default") and customerTemplate, which is always empty here.
            client.GetNotifyPreviewAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, tripUIDs, usePreviewTemplate, customerTemplate);


        }

        /// <summary>
        /// Records the active template tab and adjusts the editor controls to fit it. The facility
        /// table-field panel is visible only on Facility Email. The short-URL button is disabled on
        /// Voice and Proximity Alert Voice.
        /// </summary>
        private void tcNotificationsSetup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == this.tcNotificationSetup)
            {
                // This if statement is very important! It prevents infinite recursion and crashing.
                TabItem tab = (TabItem)((TabControl)sender).SelectedItem;
                if (tab != null)
                {
                    // Re-enabled before the switch so that only the two voice cases turn it off.
                    // An unknown header leaves it enabled and leaves the tab and panel state
                    // unchanged.
                    btnNoteShortUrl.IsEnabled = true;
                    switch (tab.Header.ToString())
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
        }

        /// <summary>
        /// Handles the top-level tabs: each case fills default dates when none is set and starts
        /// that tab's data load.
        /// </summary>
        private void tcNotificationsInner_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == this.tcNotifications)
            {
                TabItem tab = (TabItem)((TabControl)sender).SelectedItem;
                if (tab != null)
                {
                    switch (tab.Header.ToString())
                    {
                        case "Setup":
                            break;

                        case "Preview & Test":
                            if (!datePickTrips.SelectedDate.HasValue)
                                datePickTrips.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);
                            break;

                        case "Live Processing":

                            // After a settings change, clearing the date first makes the next
                            // check reset it to the following day. The flag is then cleared, so
                            // this reset happens once per change.
                            if(_clientNotifySettingsChanged)
                                { datePickForLiveCustomers.SelectedDate = null; }
                            if (!datePickForLiveCustomers.SelectedDate.HasValue)
                                datePickForLiveCustomers.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);

                            if (_clientNotifySettingsChanged)
                            { _clientNotifySettingsChanged = false; }

                            // For email, voice and text, shows either the enabled pair (button and
                            // text) or the disabled pair, based on the current ClientData flag;
                            // exactly one pair is visible for each channel.
                            if (((App)Application.Current).ClientData.EmailNotify)
                            {
                                btnEmailDisabled.Visibility = Visibility.Collapsed;
                                txtEmailDisabled.Visibility = Visibility.Collapsed;
                                btnEmailEnabled.Visibility = Visibility.Visible;
                                txtEmailEnabled.Visibility = Visibility.Visible;                                
                            }
                            else
                            {
                                btnEmailDisabled.Visibility = Visibility.Visible;
                                txtEmailDisabled.Visibility = Visibility.Visible;
                                btnEmailEnabled.Visibility = Visibility.Collapsed;
                                txtEmailEnabled.Visibility = Visibility.Collapsed;                                
                            }

                            if (((App)Application.Current).ClientData.VoiceNotify)
                            {
                                btnVoiceDisabled.Visibility = Visibility.Collapsed;
                                txtVoiceDisabled.Visibility = Visibility.Collapsed;
                                btnVoiceEnabled.Visibility = Visibility.Visible;
                                txtVoiceEnabled.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                btnVoiceDisabled.Visibility = Visibility.Visible;
                                txtVoiceDisabled.Visibility = Visibility.Visible;
                                btnVoiceEnabled.Visibility = Visibility.Collapsed;
                                txtVoiceEnabled.Visibility = Visibility.Collapsed;
                            }

                            if (((App)Application.Current).ClientData.TextNotify)
                            {
                                btnTextDisabled.Visibility = Visibility.Collapsed;
                                txtTextDisabled.Visibility = Visibility.Collapsed;
                                btnTextEnabled.Visibility = Visibility.Visible;
                                txtTextEnabled.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                btnTextDisabled.Visibility = Visibility.Visible;
                                txtTextDisabled.Visibility = Visibility.Visible;
                                btnTextEnabled.Visibility = Visibility.Collapsed;
                                txtTextEnabled.Visibility = Visibility.Collapsed;                                
                            }

                            break;

                        case "Send Facility Email":
                            if (!datePickForFacilityEmailCustomers.SelectedDate.HasValue)
                                datePickForFacilityEmailCustomers.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);
                            // Unlike most tabs, this one reloads locations and facility data on
                            // every visit, not only the first.
                            GetLocations();
                            BindFacilityDataProcessing();
                            break;

                        case "Results":
                            // Runs only while the from-date picker is empty, so the first visit
                            // sets both dates to the next day, clears the grid and binds results.
                            // Later visits keep what is already shown.
                            if (!dateFromPickForNotificatonResults.SelectedDate.HasValue && !dateFromPickForNotificatonResults.SelectedDate.HasValue)
                            {
                                dateFromPickForNotificatonResults.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);
                                dateToPickForNotificatonResults.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);
                                this.dgNotificationResults.ItemsSource = null;
                                BindPriorDayNotify();
                            }
                            break;

                        case "History":
                            if (!datePickFromDateHistory.SelectedDate.HasValue && !datePickFromDateHistory.SelectedDate.HasValue)
                            {
                                // The default range runs from 30 days before the client's current
                                // date to one day after it. The history is rebound on every visit,
                                // whatever the range.
                                datePickFromDateHistory.SelectedDate = UtilTool.NowForClient().Date.AddDays(-30f);
                                datePickToDateHistory.SelectedDate = UtilTool.NowForClient().Date.AddDays(1f);
                            }
                            BindNotificationHistoryByDate();
                            break;

                        case "Schedule":
                            // Loads schedules only while isNotSchDataLoaded is true; that field is
                            // not changed in this code.
                            if (isNotSchDataLoaded)
                                BindNotificationSchedules();
                            break;

                        case "Phone Numbers":
                            // Starts the two SMS-usage loads and shows the wait cursor only when
                            // allThreeAreCompleted is 0; this code does not restore the cursor.
                            if (allThreeAreCompleted == 0)
                            {
                                this.Cursor = Cursors.Wait;
                                BindGetSmsUsageByClient();
                                BindSmsUsagePerPhoneNumber();

                            }
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Starts an asynchronous schedule request with the token and User.SVClientId, and
        /// report_NotificationScheduleCompleted handles the reply. The wait cursor is set after the
        /// call starts, which does not delay it because the call returns at once.
        /// </summary>
        private void BindNotificationSchedules()
        {
            ReportingServiceClient reportService = ((App)Application.Current).GetReportServiceClient();
            reportService.GetNotificationSchedulesCompleted += new EventHandler<GetNotificationSchedulesCompletedEventArgs>(report_NotificationScheduleCompleted);
            reportService.GetNotificationSchedulesAsync(
                                                        ((App)Application.Current).WCFToken,
                                                        ((App)Application.Current).User.SVClientId
                                                        );
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Checks the date range, clears the grid, works out the funding-source filter, then starts
        /// the filtered customer search. client_GetCustomersWithHint2Completed handles the reply.
        /// </summary>
        protected void BindCustomer1Grid()
        {
            // The range is checked only when the trip-date filter is on. For example, a from date
            // one week after the to date gets a warning, the two values are exchanged through
            // temp, and both pickers show the corrected order.
            if (chkFilterByTripDateRange.IsChecked == true && fromDate > toDate)
            {
                MessageBox.Show("The from date cannot occur after the to date.\nSwapping the dates to correct.", "Invalid Date Range", MessageBoxButton.OK, MessageBoxImage.Warning);
                DateTime temp = fromDate;
                fromDate = toDate;
                toDate = temp;
                dpFromDate.SelectedDate = fromDate;
                dpToDate.SelectedDate = toDate;
            }

            dgCustomers.ItemsSource = null;
            // The grid and the count are reset before the request, so stale rows are not shown
            // while the search runs.
            customerCountLabel.Text = "Total Customers: 0";
            Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
            svClient.GetCustomersWithHint2Completed += new EventHandler<GetCustomersWithHint2CompletedEventArgs>(client_GetCustomersWithHint2Completed);
            this.Cursor = Cursors.Wait;
            int fundingSourceId = 0;
            try
            {
                // If nothing is selected, the cast gives null, accessing FundingSourceId throws,
                // and the catch leaves _fundingSourceId at its previous value.
                _fundingSourceId = ((FundingSource)this.cboFundingSource.SelectedItem).FundingSourceId;
            }
            catch
            {
                // ignored
            }

            // _fundingSourceId is nullable, and null becomes 0 for the service call.
            fundingSourceId = _fundingSourceId ?? 0;
            // Each of the four Visibility comparisons passes true when that filter's clear button
            // is visible, which marks the filter as active. The four is-inactive fields follow,
            // and the literal false fills a fixed slot.
            svClient.GetCustomersWithHint2Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                tbFirstName.Text, tbLastName.Text, tbHomePhone.Text, tbPolicy.Text, fundingSourceId
                , false, _spaceTypeId, buttonNullCustEmailFilter.Visibility == Visibility.Visible
                , buttonNullCustVoiceFilter.Visibility == Visibility.Visible
                , buttonNullCustTextFilter.Visibility == Visibility.Visible
                , buttonNullCustOptoutFilter.Visibility == Visibility.Visible
                , isCustEmailInactiveFilter, isCustVoiceInactiveFilter, isCustTextInactiveFilter,isCustOptOutFilter);



            // Runs after the request has started and on every search. It only collapses the
            // same-day ATR column; nothing in this method shows it again.
            if (((App)Application.Current).ClientData.IsProximityAlertsEnabled == false)
            {
                dgtcSameDayAtr.Visibility = Visibility.Collapsed;
            }
        }
    }
}
