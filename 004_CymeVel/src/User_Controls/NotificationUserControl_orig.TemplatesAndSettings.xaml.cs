/*
 * Saves notification templates and their per-channel message settings for a WPF user control, and
 * handles the asynchronous service replies that follow. The update button first saves one template
 * through the report service, and in doing so fixes the key prefix held in
 * prefixNotificationSettings. It can edit the selected template, create one for a newly chosen
 * language, or edit or create the displayed template. It then writes the active tab's settings
 * under keys built from that prefix, with allCallsCompleted counting the replies still pending.
 * Each setting reply reloads all settings, each template reply rebinds the template list, and a
 * separate callback narrows the customer list to customers with trips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.SVServiceReference2;
using EmailAddressAttribute = System.ComponentModel.DataAnnotations.EmailAddressAttribute;
using Cursors = System.Windows.Input.Cursors;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using CymeVel.ReportService;
using SVModel;
using MessageBox = System.Windows.MessageBox;


namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl_orig.xaml
    /// </summary>
    public partial class NotificationUserControl_orig : UserControl
    {
        #region events
        /// <summary>
        /// Keeps only the customers in _allCustomerList whose CustomerId appears in the returned id
        /// list; for ids [3, 7] and customers 1, 3 and 5, only customer 3 remains. On error the
        /// list is left as it was, and the grid is refreshed in both cases.
        /// </summary>
        private void Client_GetIdsForCustomersWithTripsInDateRangeCompleted(object sender, SVServiceReference.GetIdsForCustomersWithTripsInDateRangeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                var customers = e.Result.ToList();
                // Each customer scans the whole id list, so the work grows with the product of the
                // two counts.
                var customersWithTrips = _allCustomerList.Where(b => customers.Any(a => a == b.CustomerId));
                _allCustomerList = customersWithTrips.ToObservableCollection();
            }
            RefreshCustomersDataGrid();
        }

        /// <summary>
        /// Shows the count and binds the grid to the current _allCustomerList. An empty list shows
        /// the blank-result message and hides the grid and notification panel; otherwise the
        /// reverse.
        /// </summary>
        private void RefreshCustomersDataGrid()
        {
            customerCountLabel.Text = "Total Customers: " + _allCustomerList.Count.ToString();
            // The grid is rebound to whatever collection the field holds now, which matters after
            // the trip callback assigns a new collection to it.
            dgCustomers.ItemsSource = _allCustomerList;

            if (_allCustomerList.Count == 0)
            {
                lblBlankCustomers.Text = "No customers were found matching your filter selections.";
                borderBlankCustomers.Visibility = Visibility.Visible;
                dgCustomers.Visibility = Visibility.Hidden;
                enableNotificationPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                borderBlankCustomers.Visibility = Visibility.Hidden;
                dgCustomers.Visibility = Visibility.Visible;
                enableNotificationPanel.Visibility = Visibility.Visible;
            }

            // Every call attaches the handler to each listed customer again, so a customer object
            // that stays in the list across refreshes gets one more subscription per refresh.
            foreach (var c in _allCustomerList)
            {
                c.PropertyChanged += new PropertyChangedEventHandler(c_PropertyChanged);
            }

            // Restores the normal cursor once the grid reflects the list.
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Receives change notifications from each customer attached in RefreshCustomersDataGrid;
        /// the body takes no action on them.
        /// </summary>
        void c_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void updateCustomerProxy_UpdateCustomerCompleted(object sender, SVServiceReference.UpdateCustomerCompletedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Records in the shared currentActiveField that the subject box is the field being edited.
        /// </summary>
        private void notificationSubject_OnTextChanged(object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.SubjectFieldIsActive;
        }

        /// <summary>
        /// Saves a template first and then the active tab's settings. The template request is not
        /// awaited, so the setting writes start before the template save replies. The settings keys
        /// still use the template step's prefix, because prefixNotificationSettings is assigned
        /// synchronously before the tab section runs.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // With a selected template, its prefix becomes both the displayed prefix and the key
            // prefix for the settings below. Without one, prefixNotificationSettings keeps its
            // earlier value unless a new template is created further down.
            if (_selectedTemplate != null)
            {
                _displayedTemplatePrefix = _selectedTemplate.PrefixCode;
                prefixNotificationSettings = _selectedTemplate.PrefixCode;
            }
            // Reset to the generic type here; the email and facility tabs switch it to the email
            // type below.
            settingsType = NotificationSettingsType.OtherSettingsType;

            var myProxy = ((App)Application.Current).GetService2Proxy();
            ReportingServiceClient reportProxy = ((App)Application.Current).GetReportServiceClient();

            //If there is an update to Name and Description, apply them to the selectedTemplate
            if (_selectedTemplate != null && _selectedTemplate.PrefixCode != null &&
                (!_selectedTemplate.Name.Equals(txtTemplateName.Text.Trim()) ||
                    (_selectedTemplate.Description != null && !_selectedTemplate.Description.Equals(txtTemplateDescription.Text.Trim()))))
            {
                //apply the info to the _selectedTemplate
                _selectedTemplate.LanguageCode = _templateLanguageSelected.Code;
                // This branch runs only when the selected template has a prefix and its name
                // differs from the name box, or its description is non-null and differs from the
                // description box; a null description never counts as a change.
                _selectedTemplate.TemplateType = _selectedTemplateType.TemplateType;
                // Only custom templates keep the user's name and description. Any other type gets
                // an empty description and, as its name, the language summary looked up in
                // DictLanguages by the language code.
                if (_selectedTemplate.TemplateType.Equals("Custom"))
                {
                    _selectedTemplate.Name = txtTemplateName.Text.Trim();
                    _selectedTemplate.Description = txtTemplateDescription.Text.Trim();
                }
                else
                {
                    _selectedTemplate.Description = string.Empty;
                    _selectedTemplate.Name = ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                }

                // The completion handler rebinds the template list after the server replies.
                reportProxy.UpdateNotificationTemplateCompleted += reportProxy_NotificationTemplateCompleted;
                reportProxy.UpdateNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, _selectedTemplate);
            }

            // If the language changed for the active selection, create a new template and save it
            else if (_selectedTemplate != null && _selectedTemplate.PrefixCode != null && !((TwilioLanguageCodes)cboTemplateLanguage.SelectedItem).Code.Equals(_selectedTemplate.LanguageCode))
            {
                // Reached when name and description match but the language in the combo box
                // differs from the selected template's, so a separate template for that language
                // is created and the selected one is left unchanged.
                NotificationTemplate template = new NotificationTemplate();
                template.CreBy = ((App)Application.Current).User.Email;
                template.ScheduleViewerClientId = ((App)Application.Current).User.SVClientId;
                template.LanguageCode = _templateLanguageSelected.Code;
                template.TemplateType = _selectedTemplateType.TemplateType;
                if (_selectedTemplateType.TemplateType.Equals("Default"))
                {
                    template.Description = string.Empty;
                    template.Name = ((App)Application.Current).DictLanguages[template.LanguageCode].LanguageSummary;
                    // Default templates get a predictable prefix of "D" plus the language code, so
                    // language code "es" gives "Des".
                    template.PrefixCode = "D" + template.LanguageCode;
                    prefixNotificationSettings = template.PrefixCode;
                }
                else
                {
                    Guid guidRef = Guid.NewGuid();
                    // Custom prefixes are "C" followed by the first 20 of the 32 hex digits of a
                    // new GUID with its dashes removed, giving 21 characters; a fresh prefix is
                    // made on every save through this path.
                    template.PrefixCode = "C" + guidRef.ToString().Replace("-", "").Substring(0,20);
                    // The new prefix becomes the settings key prefix, so the tab settings below
                    // are stored under the new template.
                    prefixNotificationSettings = template.PrefixCode;
                    template.Description = txtTemplateDescription.Text.Trim();
                    // For custom templates in this branch, the name is taken from the name box.
                    template.Name = txtTemplateName.Text.Trim();
                }
                reportProxy.UpdateNotificationTemplateCompleted += reportProxy_NotificationTemplateCompleted;
                reportProxy.UpdateNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, template);
            }
            else //Update displayedTemplate
            {
                //If we are looking at the same type and language as the displayed, update name and description only is different
                if (_displayedTemplate != null && _displayedTemplate.TemplateType.Equals(_selectedTemplateType.TemplateType) &&
                    _displayedTemplate.LanguageCode.Equals(_templateLanguageSelected.Code) &&
                    (!_displayedTemplate.Name.Equals(txtTemplateName.Text.Trim()) ||
                    (_displayedTemplate.Description != null && !_displayedTemplate.Description.Equals(txtTemplateDescription.Text.Trim()))))
                {
                    // Runs when the displayed template matches the selected type and language, and
                    // its name, or its non-null description, differs from the boxes.
                    if (_selectedTemplateType.TemplateType.Equals("Custom"))
                    {
                        _displayedTemplate.Name = txtTemplateName.Text.Trim();
                        _displayedTemplate.Description = txtTemplateDescription.Text.Trim();
                    }
                    else
                    {
                        _displayedTemplate.Description = string.Empty;
                        _displayedTemplate.Name = ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                    }
                    reportProxy.UpdateNotificationTemplateCompleted += reportProxy_NotificationTemplateCompleted;
                    reportProxy.UpdateNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, _displayedTemplate);
                }

                // If we are looking at the displayedTemplate and it has been mutated, set it to save
                else if (_displayedTemplate != null)
                {
                    // Reached when a displayed template exists but the case above did not apply,
                    // for example when its type or language differs or nothing changed. It applies
                    // the same name rules and saves the displayed template anyway, without
                    // changing its type, language or prefix.
                    if (_selectedTemplateType.TemplateType.Equals("Custom"))
                    {
                        _displayedTemplate.Name = txtTemplateName.Text.Trim();
                        _displayedTemplate.Description = txtTemplateDescription.Text.Trim();
                    }
                    else
                    {
                        _displayedTemplate.Description = string.Empty;
                        _displayedTemplate.Name = ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                    }
                    reportProxy.UpdateNotificationTemplateCompleted += reportProxy_NotificationTemplateCompleted;
                    reportProxy.UpdateNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, _displayedTemplate);

                }
                // If we are looking at everything as empty, create the selected one and set it to save
                else if (_displayedTemplate == null)
                {
                    // With no selected-template change and no displayed template, a new template
                    // is built from the current selections and becomes the displayed one.
                    NotificationTemplate template = new NotificationTemplate();

                    template.CreBy = ((App)Application.Current).User.Email;
                    // Creation and modification times both take the client's current time from
                    // UtilTool, and ModBy starts empty.
                    template.CreDateTime = UtilTool.NowForClient();
                    template.ModBy = string.Empty;
                    template.ModDateTime = UtilTool.NowForClient();
                    template.ScheduleViewerClientId = ((App)Application.Current).User.SVClientId;
                    template.LanguageCode = _templateLanguageSelected.Code;
                    template.TemplateType = _selectedTemplateType.TemplateType;
                    if (_selectedTemplateType.TemplateType.Equals("Default"))
                    {
                        template.Description = string.Empty;
                        template.Name = ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary;
                        // Same prefix rules as the language-change branch: "D" plus language code
                        // for Default, otherwise "C" plus 20 GUID hex digits.
                        template.PrefixCode = "D" + template.LanguageCode;
                    }
                    else
                    {
                        Guid guidRef = Guid.NewGuid();
                        template.PrefixCode = "C" + guidRef.ToString().Replace("-", "").Substring(0, 20);
                        template.Description = txtTemplateDescription.Text.Trim();
                        template.Name = txtTemplateName.Text.Trim();
                    }
                    _displayedTemplate = template;
                    // Storing the template before the call means later clicks take the
                    // displayed-template branches, and the tab settings below use its prefix.
                    prefixNotificationSettings = template.PrefixCode;
                    reportProxy.UpdateNotificationTemplateCompleted += reportProxy_NotificationTemplateCompleted;
                    reportProxy.UpdateNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, template);
                }


            }

            //Update all the Notification Messages based on the active tab (Facility/Email/Phone/Text/Proximity Email/Proximity Phone/Proximity Text)
            if (activeTemplateTab == setupNotificationTab.EmailTab)
            {
                // EmailAddressAttribute from DataAnnotations checks the from-address format. The
                // template request has already been sent by this point, so a rejected address
                // stops only the setting writes.
                EmailAddressAttribute eMailValidator = new EmailAddressAttribute();
                if (eMailValidator.IsValid(txtNoteEmailFromAddress.Text) == false)
                {
                    MessageBox.Show("Please, enter a valid email address.", "Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtNoteEmailFromAddress.Focus();
                    return;
                }

                try
                {
                    // Removing before adding keeps repeated clicks from stacking subscriptions on
                    // a reused proxy, which would decrement the counter more than once per reply;
                    // the empty catch ignores any failure to remove.
                    myProxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                myProxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                // Set before any call starts, to the number of UpdateSettingAsync calls in this
                // branch. Each successful reply subtracts one, so three replies go 3, 2, 1, 0 and
                // only the last shows the success message.
                allCallsCompleted = 3;

                settingsType = NotificationSettingsType.EmailSettingsType;

                // Keys are the template prefix plus a fixed suffix, so prefix "Des" gives
                // "DesNotifyEmailSubjectTemplate"; a different prefix stores a separate set of
                // texts.
                var emailSubjectTemplateFieldName = prefixNotificationSettings + "NotifyEmailSubjectTemplate";
                var emailBodyTemplateFieldName = prefixNotificationSettings + "NotifyEmailBodyTemplate";
                var emailReplyToAddressFieldName = prefixNotificationSettings + "NotifyEmailReplyToAddress";

                var setting = new SVServiceReference2.Setting1();
                setting.Type = emailSubjectTemplateFieldName;
                setting.Value = txtNoteEmailSubject.Text;
                // The three writes are sent without waiting for each other, so their replies may
                // arrive in any order.
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

                setting = new SVServiceReference2.Setting1();
                setting.Type = emailBodyTemplateFieldName;
                setting.Value = txtNoteEmailBody.Text;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

                setting = new SVServiceReference2.Setting1();
                setting.Type = emailReplyToAddressFieldName;
                setting.Value = txtNoteEmailFromAddress.Text;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);
            }

            else if (activeTemplateTab == setupNotificationTab.VoiceTab)
            {
                // Two writes: the voice message text and its response-required flag.
                allCallsCompleted = 2;
                // GetValueOrDefault turns an unchecked or indeterminate box into false.
                bool required = chkVoiceResponseIsRequired.IsChecked.GetValueOrDefault() ? true : false;
                var fieldName = prefixNotificationSettings + "NotifyVoiceTemplate";


                var setting = new SVServiceReference2.Setting1();
                setting.Type = fieldName;
                setting.Value = txtNotePhoneCall.Text;
                // This branch and the proximity voice branch send through a proxy fetched here
                // instead of myProxy; the subscribe and send steps are otherwise the same.
                var service2Proxy = ((App)Application.Current).GetService2Proxy();

                try
                {
                    service2Proxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                service2Proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

                // The flag is stored under the template key plus "_IsResponseRequired", with the
                // value "True" or "False" from bool.ToString.
                var nameSetting = fieldName + "_IsResponseRequired";
                setting = new SVServiceReference2.Setting1();
                setting.Type = nameSetting;
                setting.Value = required.ToString();
                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);
            }

            else if (activeTemplateTab == setupNotificationTab.TextTab)
            {
                // Same pattern as the voice tab, for the SMS text body and its flag.
                allCallsCompleted = 2;
                bool required = chkTextResponseIsRequired.IsChecked.GetValueOrDefault() ? true : false;
                var fieldName = prefixNotificationSettings + "NotifyTextSMSTemplate";

                var setting = new SVServiceReference2.Setting1();
                setting.Type = fieldName;
                setting.Value = txtNoteTextMsgBody.Text;

                try
                {
                    myProxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                myProxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);
                var nameSetting = fieldName + "_IsResponseRequired";
                setting = new SVServiceReference2.Setting1();
                setting.Type = nameSetting;
                setting.Value = required.ToString();

                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

            }
            else if (activeTemplateTab == setupNotificationTab.FacilityTab)
            {
                // Writes three settings like the email tab, but with "NotifyFac" keys and the
                // facility boxes, and the from-address is not checked for format.
                allCallsCompleted = 3;
                settingsType = NotificationSettingsType.EmailSettingsType;

                var emailSubjectTemplateFieldName = prefixNotificationSettings + "NotifyFacSubjectTemplate";
                var emailBodyTemplateFieldName = prefixNotificationSettings + "NotifyFacBodyTemplate";
                var emailReplyToAddressFieldName = prefixNotificationSettings + "NotifyFacReplyToAddress";

                var setting = new SVServiceReference2.Setting1();
                setting.Type = emailSubjectTemplateFieldName;
                setting.Value = txtNoteFacilityEmailSubject.Text;

                try
                {
                    myProxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                myProxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

                setting = new SVServiceReference2.Setting1();
                setting.Type = emailBodyTemplateFieldName;
                setting.Value = txtNoteFacilityEmailBody.Text;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

                setting = new SVServiceReference2.Setting1();
                setting.Type = emailReplyToAddressFieldName;
                setting.Value = txtNoteFacilityEmailFromAddress.Text;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

            }
            else if (activeTemplateTab == setupNotificationTab.ProximityVoiceTab)
            {
                // Proximity voice uses "NotifyProxVoiceTemplate" as its key suffix; the flag key
                // follows the same "_IsResponseRequired" rule as the voice tab.
                allCallsCompleted = 2;
                bool required = chkProxVoiceResponseIsRequired.IsChecked.GetValueOrDefault() ? true : false;
                var fieldName = prefixNotificationSettings + "NotifyProxVoiceTemplate";

                var setting = new SVServiceReference2.Setting1();
                setting.Type = fieldName;
                setting.Value = txtNoteProximityPhoneCall.Text;

                var service2Proxy = ((App)Application.Current).GetService2Proxy();
                try
                {
                    service2Proxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                service2Proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);
                var nameSetting = fieldName + "_IsResponseRequired";
                setting = new SVServiceReference2.Setting1();
                setting.Type = nameSetting;
                setting.Value = required.ToString();

                service2Proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);

            }
            else if (activeTemplateTab == setupNotificationTab.ProximityTextTab)
            {
                // Proximity text uses "NotifyTextProxSMSTemplate" as its key suffix. If the active
                // tab matches none of these branches, no settings are written and only the
                // template save happens.
                allCallsCompleted = 2;
                bool required = chkProxTextResponseIsRequired.IsChecked.GetValueOrDefault() ? true : false;
                var fieldName = prefixNotificationSettings + "NotifyTextProxSMSTemplate";

                var setting = new SVServiceReference2.Setting1();
                setting.Type = fieldName;
                setting.Value = txtNoteProximityTextMsgBody.Text;

                try
                {
                    myProxy.UpdateSettingCompleted -= service2Proxy_UpdateSettingCompleted;
                }
                catch (Exception)
                {
                }

                myProxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);
                var nameSetting = fieldName + "_IsResponseRequired";
                setting = new SVServiceReference2.Setting1();
                setting.Type = nameSetting;
                setting.Value = required.ToString();

                myProxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, setting);


            }
        }

        /// <summary>
        /// Counts down the replies started by btnUpdate_Click. A failed or false reply shows the
        /// exception message or the reply's errorMsg and is not counted, so the success message
        /// never appears for that save.
        /// </summary>
        private void service2Proxy_UpdateSettingCompleted(object sender, SVServiceReference2.UpdateSettingCompletedEventArgs e)
        {
            if (e.Error != null || e.Result == false)
            {
                MessageBox.Show(e.Error != null ? e.Error.Message : e.errorMsg);
            }
            else
            {
                allCallsCompleted = allCallsCompleted - 1;
                if (allCallsCompleted == 0)
                {
                    MessageBox.Show("Setting updated successfully!");
                }
            }
            // Runs after every reply, failed or not, so a three-setting save starts three reloads
            // of all settings.
            GetAllTemplates();
        }

        /// <summary>
        /// Shows an error only when one is present with a non-empty stack trace, then rebinds the
        /// template list whether or not the save succeeded.
        /// </summary>
        private void reportProxy_NotificationTemplateCompleted(object sender, ReportService.UpdateNotificationTemplateCompletedEventArgs e)
        {
            if (e.Error != null && !string.IsNullOrEmpty(e.Error.StackTrace.ToString()))
            {
                MessageBox.Show("Error: " + e.Error.Message + " stacktrace: " + e.Error.StackTrace);
            }
            BindNotificationTemplates();
        }

        #region functions
        /// <summary>
        /// Requests the client's notification settings; the wait cursor set here is cleared by the
        /// completion handler.
        /// </summary>
        private void GetNotificationSettings()
        {
            var myProxy = ((App)Application.Current).GetService2Proxy();
            myProxy.GetNotificationSettingsCompleted += myProxy_GetNotificationSettingsCompleted;
            myProxy.GetNotificationSettingsAsync(((App)Application.Current).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Empties the local settings list at once and then asks the service for all settings; the
        /// list stays empty if the call fails.
        /// </summary>
        private void GetAllTemplates()
        {
            // Clear empties the existing collection object, and the reply later assigns a new one
            // to the field, so other references to the old object stay empty.
            _notificationSettingsList.Clear();
            var myProxy = ((App)Application.Current).GetService2Proxy();
            myProxy.GetAllNotificationSettingsCompleted += myProxy_GetAllNotificationSettingsCompleted;
            myProxy.GetAllNotificationSettingsAsync(((App)Application.Current).User.SVClientId);
            Cursor = Cursors.Wait;
        }

        /// <summary>
        /// On success the same result is stored as both the application's NotificationSettings and
        /// Settings; on error both keep their previous values. The cursor is restored either way.
        /// </summary>
        private void myProxy_GetNotificationSettingsCompleted(object sender, SVServiceReference2.GetNotificationSettingsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                ((App)Application.Current).NotificationSettings = e.Result;
                ((App)Application.Current).Settings = e.Result;
            }
            Cursor = Cursors.Arrow;
        }

        private void myProxy_GetAllNotificationSettingsCompleted(object sender, SVServiceReference2.GetAllNotificationSettingsCompletedEventArgs e)
        {
            if (e.Error == null)
                _notificationSettingsList = e.Result;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Blanks the email, facility email, phone and text message boxes; the proximity boxes and
        /// the response-required check boxes are left as they are.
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
