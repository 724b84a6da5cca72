/*
 * Saves notification templates and their per-channel message settings, then reloads data after
 * each save. A click on the update button compares the selected template, the displayed template
 * and the form fields, and from that either updates an existing template, creates one for another
 * language, creates a new one or sends nothing. At most one asynchronous template update is sent
 * per click. It then writes the active tab's text boxes as settings whose keys are the template
 * prefix followed by a fixed suffix. The shared fields settingsType and allCallsCompleted tell the
 * setting completion handler whether to report each success or only the last of a batch of three.
 * Every setting completion reloads the full settings list, and every template completion rebinds
 * the templates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using CymeVel.ReportService;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {
        #region Form Events

        /// <summary>
        /// Updates the current selected notification template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // A selected template's prefix becomes the key prefix for the settings written further
            // down. When nothing is selected, prefixNotificationSettings keeps its earlier value
            // unless a later branch assigns one.
            if (_selectedTemplate != null)
            {
                _displayedTemplatePrefix = _selectedTemplate.PrefixCode;
                prefixNotificationSettings = _selectedTemplate.PrefixCode;
            }
            // Starts in the mode where each successful setting write shows its own message. The
            // email and facility tabs switch to batch mode further down.
            settingsType = NotificationUserControl.NotificationSettingsType.OtherSettingsType;
            // These two proxies are fetched once per click. The email, text, facility and
            // proximity text branches reuse myProxy, while the two voice branches fetch proxies of
            // their own.
            Service2Client myProxy = ((App) (Application.Current)).GetService2Proxy();
            ReportingServiceClient reportProxy = ((App) (Application.Current)).GetReportServiceClient();
            // Because && binds tighter than ||, this branch runs when the trimmed name differs, or
            // when the description is non-null and differs. A change to the response checkbox
            // alone does not select it.
            if (_selectedTemplate != null && _selectedTemplate.PrefixCode != null &&
                (!_selectedTemplate.Name.Equals(txtTemplateName.Text.Trim()) ||
                 _selectedTemplate.Description != null && !_selectedTemplate.Description.Equals(txtTemplateDescription.Text.Trim())))
            {
                // The language and type are copied from the current selections, so the existing
                // template is updated in place and keeps its prefix.
                _selectedTemplate.LanguageCode = _templateLanguageSelected.Code;
                _selectedTemplate.TemplateType = _selectedTemplateType.TemplateType;
                // Only a "Custom" type takes its name, description and response flag from the
                // form. Any other type is reset to an empty description, a required response and
                // the language's summary text as its name.
                if (_selectedTemplate.TemplateType.Equals("Custom"))
                {
                    _selectedTemplate.Name = txtTemplateName.Text.Trim();
                    _selectedTemplate.IsResponseRequired = checkBoxRequireResponse.IsChecked.Value;
                    _selectedTemplate.Description = txtTemplateDescription.Text.Trim();
                }
                else
                {
                    _selectedTemplate.Description = string.Empty;
                    _selectedTemplate.IsResponseRequired = true;
                    _selectedTemplate.Name = ((App) (Application.Current)).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                }
                // The completion handler is attached to the shared reportProxy just before the
                // call. Every branch that sends a template does the same.
                reportProxy.UpdateNotificationTemplateCompleted += new EventHandler<UpdateNotificationTemplateCompletedEventArgs>(reportProxy_NotificationTemplateCompleted);
                reportProxy.UpdateNotificationTemplateAsync(((App) (Application.Current)).WCFToken, ((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, _selectedTemplate);
            }
            else if (_selectedTemplate != null && _selectedTemplate.PrefixCode != null &&
                !((TwilioLanguageCodes)cboTemplateLanguage.SelectedItem).Code.Equals(_selectedTemplate.LanguageCode))
            {
                // Reached when a template is selected but the language combo shows a different
                // language than the template. A new template is built for that language instead of
                // changing the selected one, and it is sent without CreDateTime or ModDateTime
                // being set here.
                NotificationTemplate updateLanguageTemplate = new NotificationTemplate();
                updateLanguageTemplate.CreBy = ((App) (Application.Current)).User.Email;
                updateLanguageTemplate.ScheduleViewerClientId = ((App) (Application.Current)).User.SVClientId;
                updateLanguageTemplate.LanguageCode = _templateLanguageSelected.Code;
                updateLanguageTemplate.TemplateType = _selectedTemplateType.TemplateType;
                // This test is against "Default", so any type other than "Default" takes the
                // custom path below. The first branch tests for "Custom" instead.
                if (_selectedTemplateType.TemplateType.Equals("Default"))
                {
                    updateLanguageTemplate.Description = string.Empty;
                    updateLanguageTemplate.IsResponseRequired = true;
                    updateLanguageTemplate.Name = ((App) (Application.Current)).DictLanguages[updateLanguageTemplate.LanguageCode].LanguageSummary;
                    // A default template's prefix is "D" followed by the language code, so each
                    // language has one fixed prefix. For example, a code of "en-US" gives
                    // "Den-US", and the settings below are then keyed like
                    // "Den-USNotifyVoiceTemplate".
                    updateLanguageTemplate.PrefixCode = "D" + updateLanguageTemplate.LanguageCode;
                    prefixNotificationSettings = updateLanguageTemplate.PrefixCode;
                }
                else
                {
                    Guid newGuid = Guid.NewGuid();
                    // A custom prefix is "C" plus the first 20 hex digits of a new GUID with its
                    // hyphens removed. For example, 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
                    // 32 digits, and their first 20 give "C3f2504e04f8911d39a0c", 21 characters in
                    // all.
                    updateLanguageTemplate.PrefixCode = "C" + newGuid.ToString().Replace("-", string.Empty).Substring(0, 20);
                    prefixNotificationSettings = updateLanguageTemplate.PrefixCode;
                    updateLanguageTemplate.Description = txtTemplateDescription.Text.Trim();
                    updateLanguageTemplate.IsResponseRequired = checkBoxRequireResponse.IsChecked.Value;
                    updateLanguageTemplate.Name = txtTemplateName.Text.Trim();
                }
                reportProxy.UpdateNotificationTemplateCompleted += new EventHandler<UpdateNotificationTemplateCompletedEventArgs>(reportProxy_NotificationTemplateCompleted);
                reportProxy.UpdateNotificationTemplateAsync(((App) (Application.Current)).WCFToken, ((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateLanguageTemplate);
            }
            else
            {
                // Reached when the first two branches do not apply. This edits the displayed
                // template only when its type and language still match the selections and the
                // name, a non-null description or the response flag differs from the form.
                if (_displayedTemplate != null && _displayedTemplate.TemplateType.Equals(_selectedTemplateType.TemplateType) && _displayedTemplate.LanguageCode.Equals(_templateLanguageSelected.Code) && 
                    (!_displayedTemplate.Name.Equals(txtTemplateName.Text.Trim()) || _displayedTemplate.Description != null && !_displayedTemplate.Description.Equals(txtTemplateDescription.Text.Trim()) || _displayedTemplate.IsResponseRequired != checkBoxRequireResponse.IsChecked.Value))
                {
                    // Same split as the first branch: "Custom" copies the form fields, and any
                    // other type is reset to the default name, empty description and required
                    // response.
                    if (_selectedTemplateType.TemplateType.Equals("Custom"))
                    {
                        _displayedTemplate.Name = txtTemplateName.Text.Trim();
                        _displayedTemplate.Description = txtTemplateDescription.Text.Trim();
                        _displayedTemplate.IsResponseRequired = checkBoxRequireResponse.IsChecked.Value;
                    }
                    else
                    {
                        _displayedTemplate.Description = string.Empty;
                        _displayedTemplate.IsResponseRequired = true;
                        _displayedTemplate.Name = ((App) (Application.Current)).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                    }
                    reportProxy.UpdateNotificationTemplateCompleted += new EventHandler<UpdateNotificationTemplateCompletedEventArgs>(reportProxy_NotificationTemplateCompleted);
                    reportProxy.UpdateNotificationTemplateAsync(((App) (Application.Current)).WCFToken, ((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, _displayedTemplate);
                }
                else
                {
                    // Type or language differs from the selections but the response flag changed,
                    // so the displayed template is moved to the selected language and type before
                    // being sent.
                    if (_displayedTemplate != null && _displayedTemplate.IsResponseRequired != checkBoxRequireResponse.IsChecked.Value)
                    {
                        _displayedTemplate.LanguageCode = _templateLanguageSelected.Code;
                        _displayedTemplate.TemplateType = _selectedTemplateType.TemplateType;
                        if (_selectedTemplateType.TemplateType.Equals("Custom"))
                        {
                            _displayedTemplate.Name = txtTemplateName.Text.Trim();
                            _displayedTemplate.Description = txtTemplateDescription.Text.Trim();
                            _displayedTemplate.IsResponseRequired = checkBoxRequireResponse.IsChecked.Value;
                        }
                        else
                        {
                            _displayedTemplate.Description = string.Empty;
                            _displayedTemplate.IsResponseRequired = true;
                            _displayedTemplate.Name = ((App) (Application.Current)).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                        }
                        reportProxy.UpdateNotificationTemplateCompleted += new EventHandler<UpdateNotificationTemplateCompletedEventArgs>(reportProxy_NotificationTemplateCompleted);
                        reportProxy.UpdateNotificationTemplateAsync(((App) (Application.Current)).WCFToken, ((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, _displayedTemplate);
                    }
                    else
                    {
                        // A displayed template whose fields all match the form sends nothing here.
                        // Only a missing displayed template leads to creating one.
                        if (_displayedTemplate == null)
                        {
                            NotificationTemplate newTemplate = new NotificationTemplate();
                            newTemplate.CreBy = ((App) (Application.Current)).User.Email;
                            newTemplate.CreDateTime = UtilTool.NowForClient();
                            newTemplate.ModBy = string.Empty;
                            newTemplate.ModDateTime = UtilTool.NowForClient();
                            newTemplate.ScheduleViewerClientId = ((App) (Application.Current)).User.SVClientId;
                            newTemplate.LanguageCode = _templateLanguageSelected.Code;
                            newTemplate.TemplateType = _selectedTemplateType.TemplateType;
                            // The prefix is built with the same "D" and "C" rules as the
                            // language-change branch. Both timestamps come from
                            // UtilTool.NowForClient and ModBy starts empty.
                            if (_selectedTemplateType.TemplateType.Equals("Default"))
                            {
                                newTemplate.Description = string.Empty;
                                newTemplate.Name = ((App) (Application.Current)).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                                newTemplate.PrefixCode = "D" + newTemplate.LanguageCode;
                                newTemplate.IsResponseRequired = true;
                            }
                            else
                            {
                                Guid newGuid = Guid.NewGuid();
                                newTemplate.PrefixCode = "C" + newGuid.ToString().Replace("-", string.Empty).Substring(0, 20);
                                newTemplate.Description = txtTemplateDescription.Text.Trim();
                                newTemplate.Name = txtTemplateName.Text.Trim();
                                newTemplate.IsResponseRequired = checkBoxRequireResponse.IsChecked.Value;
                            }
                            // Keeping the new template as the displayed one means a later click
                            // takes the update branches above instead of creating a second
                            // template. Its prefix also becomes the key prefix for the settings
                            // written below.
                            _displayedTemplate = newTemplate;
                            prefixNotificationSettings = newTemplate.PrefixCode;
                            reportProxy.UpdateNotificationTemplateCompleted += new EventHandler<UpdateNotificationTemplateCompletedEventArgs>(reportProxy_NotificationTemplateCompleted);
                            reportProxy.UpdateNotificationTemplateAsync(((App) (Application.Current)).WCFToken, ((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, newTemplate);
                        }
                    }
                }
            }
            // Only the active tab's fields are saved, and each tab writes under its own key
            // suffix. A tab that matches none of the six checks writes no settings.
            if (activeTemplateTab == NotificationUserControl.setupNotificationTab.EmailTab)
            {
                // The address is checked only on this tab and after the template request above has
                // been sent. An invalid address therefore stops the three setting writes but not
                // the template update.
                EmailAddressAttribute emailAddressAttribute = new EmailAddressAttribute();
                if (!emailAddressAttribute.IsValid(txtNoteEmailFromAddress.Text))
                {
                    MessageBox.Show("Please, enter a valid email address.", "Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtNoteEmailFromAddress.Focus();
                    return;
                }
                // The counter is set before the three writes start so that the completion handler
                // can count them down. Only the third successful completion shows the success
                // message.
                allCallsCompleted = 3;
                // Batch mode stops the completion handler from showing a message for each of the
                // three writes.
                settingsType = NotificationUserControl.NotificationSettingsType.EmailSettingsType;
                string notifyEmailSubjectTemplateKey = prefixNotificationSettings + "NotifyEmailSubjectTemplate";
                string notifyEmailBodyTemplateKey = prefixNotificationSettings + "NotifyEmailBodyTemplate";
                string notifyEmailReplyToAddressKey = prefixNotificationSettings + "NotifyEmailReplyToAddress";
                Setting1 updateSettingSubject = new Setting1();
                updateSettingSubject.Type = notifyEmailSubjectTemplateKey;
                updateSettingSubject.Value = txtNoteEmailSubject.Text;
                // One subscription on myProxy serves all three calls below, because they are made
                // on the same proxy object.
                myProxy.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingSubject);
                Setting1 updateSettingBody = new Setting1();
                updateSettingBody.Type = notifyEmailBodyTemplateKey;
                updateSettingBody.Value = txtNoteEmailBody.Text;
                myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingBody);
                Setting1 updateSettingSender = new Setting1();
                updateSettingSender.Type = notifyEmailReplyToAddressKey;
                updateSettingSender.Value = txtNoteEmailFromAddress.Text;
                myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingSender);
            }
            else
            {
                // The voice tab leaves settingsType in its per-call mode, so its single write
                // reports success on its own.
                if (activeTemplateTab == NotificationUserControl.setupNotificationTab.VoiceTab)
                {
                    string notifyVoiceTemplateKey = prefixNotificationSettings + "NotifyVoiceTemplate";
                    Setting1 updateSettingVoice = new Setting1();
                    updateSettingVoice.Type = notifyVoiceTemplateKey;
                    updateSettingVoice.Value = txtNotePhoneCall.Text;
                    // This branch fetches a separate proxy for its one call and attaches the
                    // handler to it, rather than using myProxy.
                    Service2Client myProxyVoice = ((App) (Application.Current)).GetService2Proxy();
                    myProxyVoice.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                    myProxyVoice.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingVoice);
                }
                else
                {
                    // A single SMS setting is written with per-call reporting. The handler is
                    // attached to the shared myProxy.
                    if (activeTemplateTab == NotificationUserControl.setupNotificationTab.TextTab)
                    {
                        string notifyTextSMSTemplateKey = prefixNotificationSettings + "NotifyTextSMSTemplate";
                        Setting1 updateSettingSMS = new Setting1();
                        updateSettingSMS.Type = notifyTextSMSTemplateKey;
                        updateSettingSMS.Value = txtNoteTextMsgBody.Text;
                        myProxy.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                        myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingSMS);
                    }
                    else
                    {
                        // Uses the same three-call batch as the email tab, with facility keys and
                        // boxes, but without checking the reply-to address.
                        if (activeTemplateTab == NotificationUserControl.setupNotificationTab.FacilityTab)
                        {
                            allCallsCompleted = 3;
                            settingsType = NotificationUserControl.NotificationSettingsType.EmailSettingsType;
                            string notifyFacSubjectTemplateKey = prefixNotificationSettings + "NotifyFacSubjectTemplate";
                            string notifyFacBodyTemplateKey = prefixNotificationSettings + "NotifyFacBodyTemplate";
                            string notifyFacReplyToAddressKey = prefixNotificationSettings + "NotifyFacReplyToAddress";
                            Setting1 updateSettingFacSubject = new Setting1();
                            updateSettingFacSubject.Type = notifyFacSubjectTemplateKey;
                            updateSettingFacSubject.Value = txtNoteFacilityEmailSubject.Text;
                            myProxy.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                            myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingFacSubject);
                            Setting1 updateSettingFacBody = new Setting1();
                            updateSettingFacBody.Type = notifyFacBodyTemplateKey;
                            updateSettingFacBody.Value = txtNoteFacilityEmailBody.Text;
                            myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingFacBody);
                            Setting1 updateSettingFacSender = new Setting1();
                            updateSettingFacSender.Type = notifyFacReplyToAddressKey;
                            updateSettingFacSender.Value = txtNoteFacilityEmailFromAddress.Text;
                            myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingFacSender);
                        }
                        else
                        {
                            // Like the voice tab, this writes one setting with per-call reporting
                            // through a freshly fetched proxy.
                            if (activeTemplateTab == NotificationUserControl.setupNotificationTab.ProximityVoiceTab)
                            {
                                string notifyProxVoiceTemplateKey = prefixNotificationSettings + "NotifyProxVoiceTemplate";
                                Setting1 updateSettingProxVoice = new Setting1();
                                updateSettingProxVoice.Type = notifyProxVoiceTemplateKey;
                                updateSettingProxVoice.Value = txtNoteProximityPhoneCall.Text;
                                Service2Client myProxyProxVoice = ((App) (Application.Current)).GetService2Proxy();
                                myProxyProxVoice.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                                myProxyProxVoice.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingProxVoice);
                            }
                            else
                            {
                                // The last tab checked; it writes one SMS setting through the
                                // shared myProxy.
                                if (activeTemplateTab == NotificationUserControl.setupNotificationTab.ProximityTextTab)
                                {
                                    string notifyTextProxSMSTemplateKey = prefixNotificationSettings + "NotifyTextProxSMSTemplate";
                                    Setting1 updateSettingProxSMS = new Setting1();
                                    updateSettingProxSMS.Type = notifyTextProxSMSTemplateKey;
                                    updateSettingProxSMS.Value = txtNoteProximityTextMsgBody.Text;
                                    myProxy.UpdateSettingCompleted += new EventHandler<UpdateSettingCompletedEventArgs>(service2Proxy_UpdateSettingCompleted);
                                    myProxy.UpdateSettingAsync(((App) (Application.Current)).User.SVClientId, ((App) (Application.Current)).User.Email, updateSettingProxSMS);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports the result of a setting update and re-loads the notification settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void service2Proxy_UpdateSettingCompleted(object sender, UpdateSettingCompletedEventArgs e)
        {
            // A transport error takes priority in the message. Otherwise a false result shows the
            // service's own errorMsg. A failed write does not decrement allCallsCompleted, so
            // after any failure in a three-call batch the counter cannot reach zero.
            if (e.Error != null || !e.Result)
            {
                MessageBox.Show(e.Error != null ? e.Error.Message : e.errorMsg);
            }
            else
            {
                // In batch mode only the completion that brings the counter to zero reports
                // success. In per-call mode every successful completion reports.
                if (settingsType == NotificationUserControl.NotificationSettingsType.EmailSettingsType)
                {
                    // This is a pre-decrement: the value is lowered before it is compared, so
                    // with a start of 3 the comparison sees 2, 1 and 0 on three completions.
                    if (--allCallsCompleted == 0)
                        MessageBox.Show("Setting updated successfully!");
                }
                else
                {
                    if (settingsType == NotificationUserControl.NotificationSettingsType.OtherSettingsType)
                        MessageBox.Show("Setting updated successfully!");
                }
            }
            // Runs after every completion, success or failure, so each write in a batch triggers
            // its own full reload of the settings list.
            GetAllTemplates();
        }

        /// <summary>
        /// Handles completion of a template update or create. It shows an error only when one was
        /// returned with a non-empty stack trace, and rebinds the templates in every case.
        /// </summary>
        private void reportProxy_NotificationTemplateCompleted(object sender, UpdateNotificationTemplateCompletedEventArgs e)
        {
            if (e.Error != null && !string.IsNullOrEmpty(e.Error.StackTrace.ToString()))
            {
                MessageBox.Show("Error: " + e.Error.Message + " stacktrace: " + e.Error.StackTrace);
            }
            // Called whether or not the call failed, so the bound templates are refreshed even
            // after an error.
            BindNotificationTemplates();
        }
        #endregion

        #region Form Functions

        /// <summary>
        /// Creates a client proxy and calls a service method to get an updated list of notification settings
        /// </summary>
        private void GetNotificationSettings()
        {
            // A new proxy is fetched and subscribed on each call. The wait cursor is set after the
            // async call starts and restored by the completion handler.
            Service2Client myProxy = ((App) (Application.Current)).GetService2Proxy();
            myProxy.GetNotificationSettingsCompleted += new EventHandler<GetNotificationSettingsCompletedEventArgs>(myProxy_GetNotificationSettingsCompleted);
            myProxy.GetNotificationSettingsAsync(((App) (Application.Current)).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Creates a client proxy and calls a service method to get a list of all notification settings
        /// </summary>
        private void GetAllTemplates()
        {
            // The local list is emptied before the request, so it stays empty until a successful
            // completion replaces it. After a failed request it remains empty.
            _notificationSettingsList.Clear();
            Service2Client myProxy = ((App) (Application.Current)).GetService2Proxy();
            myProxy.GetAllNotificationSettingsCompleted += new EventHandler<GetAllNotificationSettingsCompletedEventArgs>(myProxy_GetAllNotificationSettingsCompleted);
            myProxy.GetAllNotificationSettingsAsync(((App) (Application.Current)).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Updates the global list of settings and sets the cursor to arrow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myProxy_GetNotificationSettingsCompleted(object sender, GetNotificationSettingsCompletedEventArgs e)
        {
            // The same result is stored as both the application's NotificationSettings and its
            // Settings. On error both keep their previous values.
            if (e.Error == null)
            {
                ((App) (Application.Current)).NotificationSettings = e.Result;
                ((App)(Application.Current)).Settings = e.Result;
            }
            // The cursor is reset whether or not the call failed.
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Updates the list of all notification settings and sets the cursor to arrow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myProxy_GetAllNotificationSettingsCompleted(object sender, GetAllNotificationSettingsCompletedEventArgs e)
        {
            // A successful result replaces the list reference rather than refilling the list that
            // GetAllTemplates cleared.
            if (e.Error == null)
                _notificationSettingsList = e.Result;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Blanks the email, facility email, voice and text boxes. The proximity voice and
        /// proximity text boxes are not touched here.
        /// </summary>
        private void ClearTemplateData()
        {
            txtNoteEmailBody.Text = "";
            txtNoteFacilityEmailBody.Text = "";
            txtNotePhoneCall.Text = "";
            txtNoteTextMsgBody.Text = "";
            txtNoteEmailSubject.Text = "";
            txtNoteEmailFromAddress.Text = "";
            txtNoteFacilityEmailSubject.Text = "";
            txtNoteFacilityEmailFromAddress.Text = "";
        }
        #endregion
    }
}
