/*
 * Fills the notification template editors from stored settings, and turns the schedule form into a
 * NotificationSchedule that is sent to the reporting service. Template text is looked up in
 * _notificationSettingsList by prefixNotificationSettings plus a setting type. A "Den-US" prefix
 * can fall back to the unprefixed setting and then to built-in wording. The save handler checks
 * the form, builds a new schedule, and then either copies its fields onto _selectedSavedSchedule
 * or sends the new one through the asynchronous UpdateNotificationSchedule call. The test handler
 * checks the recipient, picks a language code, collects the GUIDs of _selectedCustomerTrips and
 * asks the service to send test notifications. The expire check box handlers keep the expire date
 * picker in step with the box, and the save handler reads that picker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using CymeVel.ReportService;
using CymeVel.Tools;
using Setting1 = CymeVel.SVServiceReference2.Setting1;
using NotificationSchedule = SVModel.NotificationSchedule;
using NotificationTemplate = SVModel.NotificationTemplate;
using FundingSource = SVModel.FundingSource;
using SchTrip = CymeVel.Model.SchTrip;
using WatermarkTextBox = Xceed.Wpf.Toolkit.WatermarkTextBox;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {


        /// <summary>
        /// Fills seven editors: email body, voice, text message, proximity voice, proximity text,
        /// and the facility email's subject, reply-to address and body. Each runs only when both a
        /// template type and a language are selected and the settings list is loaded; if the list
        /// is null, every editor keeps its current text.
        /// </summary>
        private void initNoticationUIElements()
        {
            // Only the "Den-US" prefix falls back to unprefixed setting types and built-in
            // wording. With any other prefix, for example "Fr-CA", only
            // "Fr-CANotifyEmailBodyTemplate" is looked up, and a missing value leaves the editor
            // empty.
            bool useDenDefaults = prefixNotificationSettings == "Den-US";
            if (_selectedTemplateType != null && _templateLanguageSelected != null)
            {

                //notification settings
                if (_notificationSettingsList != null)
                {
                    // The first setting whose Type equals prefix plus type is used. For "Den-US"
                    // the key is "Den-USNotifyEmailBodyTemplate"; if that is absent, the
                    // unprefixed "NotifyEmailBodyTemplate" is tried next.
                    Setting1 email = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyEmailBodyTemplate").FirstOrDefault();
                    if (email == null && useDenDefaults)
                        email = _notificationSettingsList.Where(x => x.Type == "NotifyEmailBodyTemplate").FirstOrDefault();

                    // A stored value of "N/A" counts as no value. It goes through the same branch
                    // as a missing setting, so "Den-US" gets the built-in text and other prefixes
                    // get an empty box.
                    if (email != null && !email.Value.Equals("N/A"))
                    {
                        txtNoteEmailBody.Text = email.Value;
                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteEmailBody.Text = "";

                        }
                        else
                        {
                            // The braces such as {PickupDateTime} and {CompanyPhone} are kept as
                            // literal text in the editor. The editor stores them as placeholder
                            // tokens and does not replace them.
                            txtNoteEmailBody.Text = "Hello,\n\nThis message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.\n\nPlease confirm your appointment by clicking the confirm appointment link or to request a cancellation click the request a cancellation link:\n\nThank you!\n\n{CompanyName}\n{CompanyAddress}\n{CompanyPhone}\n{CompanyEmail}\n";
                        }

                    }


                    // The voice template follows the same prefix, fallback and "N/A" rules as the
                    // email body. The built-in "Den-US" text opens with the company name.
                    Setting1 phone = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyVoiceTemplate").FirstOrDefault();
                    if (phone == null && useDenDefaults)
                        phone = _notificationSettingsList.Where(x => x.Type == "NotifyVoiceTemplate").FirstOrDefault();

                    if (phone != null && !phone.Value.Equals("N/A"))
                    {
                        txtNotePhoneCall.Text = phone.Value;

                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNotePhoneCall.Text = "";

                        }
                        else
                        {
                            txtNotePhoneCall.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
                        }

                    }


                    // Unlike the other lookups, this one uses SingleOrDefault. If more than one
                    // setting has this type, it throws InvalidOperationException instead of taking
                    // the first match.
                    Setting1 sms = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyTextSMSTemplate").SingleOrDefault();
                    if (sms == null && useDenDefaults)
                        sms = _notificationSettingsList.Where(x => x.Type == "NotifyTextSMSTemplate").SingleOrDefault();

                    if (sms != null && !sms.Value.Equals("N/A"))
                    {
                        txtNoteTextMsgBody.Text = sms.Value;

                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteTextMsgBody.Text = "";
                        }
                        else
                        {
                            txtNoteTextMsgBody.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
                        }

                    }

                    // Proximity voice and proximity text use their own setting types. Their
                    // built-in "Den-US" wording is the same as the ordinary voice and text
                    // wording.
                    Setting1 proxphone = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyProxVoiceTemplate").FirstOrDefault();
                    if (proxphone == null && useDenDefaults)
                        proxphone = _notificationSettingsList.Where(x => x.Type == "NotifyProxVoiceTemplate").FirstOrDefault();

                    if (proxphone != null && !proxphone.Value.Equals("N/A"))
                    {
                        txtNoteProximityPhoneCall.Text = proxphone.Value;

                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteProximityPhoneCall.Text = "";

                        }
                        else
                        {
                            txtNoteProximityPhoneCall.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
                        }
                    }

                    Setting1 proxsms = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyTextProxSMSTemplate").FirstOrDefault();
                    if (proxsms == null && useDenDefaults)
                        proxsms = _notificationSettingsList.Where(x => x.Type == "NotifyTextProxSMSTemplate").FirstOrDefault();

                    if (proxsms != null && !proxsms.Value.Equals("N/A"))
                    {
                        txtNoteProximityTextMsgBody.Text = proxsms.Value;
                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteProximityTextMsgBody.Text = "";

                        }
                        else
                        {
                            txtNoteProximityTextMsgBody.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
                        }

                    }

                    List<string> langCode = _notificationSettingsList.Select(n => n.Type).ToList();

                    // The facility email subject also falls back to a short built-in subject line
                    // for "Den-US".
                    Setting1 facSub = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyFacSubjectTemplate").FirstOrDefault();
                    if (facSub == null && useDenDefaults)
                        facSub = _notificationSettingsList.Where(x => x.Type == "NotifyFacSubjectTemplate").FirstOrDefault();

                    if (facSub != null && !facSub.Value.Equals("N/A"))
                    {
                        txtNoteFacilityEmailSubject.Text = facSub.Value;
                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteFacilityEmailSubject.Text = "";

                        }
                        else
                        {
                            txtNoteFacilityEmailSubject.Text = @"{CompanyName} Reminder pickup on {PickupDateTime}";
                        }

                    }

                    // For the facility reply-to address, every branch without a usable value
                    // leaves the box empty, including the "Den-US" branch.
                    Setting1 facReply = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyFacReplyToAddress").FirstOrDefault();
                    if (facReply == null && useDenDefaults)
                        facReply = _notificationSettingsList.Where(x => x.Type == "NotifyFacReplyToAddress").FirstOrDefault();

                    if (facReply != null && !facReply.Value.Equals("N/A"))
                    {
                        txtNoteFacilityEmailFromAddress.Text = facReply.Value;
                    }
                    else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteFacilityEmailFromAddress.Text = "";

                        }
                        else
                        {
                            txtNoteFacilityEmailFromAddress.Text = "";
                        }

                    }

                    // The facility body is the last editor filled, so returning after it skips
                    // nothing.
                    Setting1 facBodyTemplate = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyFacBodyTemplate").FirstOrDefault();
                    if (facBodyTemplate == null && useDenDefaults)
                        facBodyTemplate = _notificationSettingsList.Where(x => x.Type == "NotifyFacBodyTemplate").FirstOrDefault();

                    if (facBodyTemplate != null && !facBodyTemplate.Value.Equals("N/A"))
                    {
                        txtNoteFacilityEmailBody.Text = facBodyTemplate.Value;
                        return;
                    }else
                    {
                        if (!prefixNotificationSettings.Equals("Den-US"))
                        {
                            txtNoteFacilityEmailBody.Text = "";

                        }
                        else
                        {
                            txtNoteFacilityEmailBody.Text = "";
                        }

                    }

                }
            }
            else
            {
                // Without both a template type and a language, the setup tabs and template name
                // description are hidden and the blank placeholder area is shown. The editors'
                // text is left unchanged.
                tcNotificationSetup.Visibility = Visibility.Hidden;
                borderBlankSetupArea.Visibility = Visibility.Visible;
                customTemplateNameDescription.Visibility = Visibility.Hidden;
            }
        }




        /// <summary>
        /// Handles change event on template body text controls. Updates the character counter.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void notificationBody_OnTextChanged(object sender, RoutedEventArgs e)
        {
            // The body text boxes share this handler, but only the SMS body updates a counter. If
            // the sender were not a WatermarkTextBox, the cast would give null and reading Name
            // would throw.
            if (((sender as WatermarkTextBox).Name.Equals("txtNoteTextMsgBody")))
            {
                int cnt = txtNoteTextMsgBody.Text.Length;
                // Length counts UTF-16 characters. A 142-character body shows "Text Message
                // (142/1600)". The label only reports the count and does not stop typing past
                // 1600.
                this.lblNoteTextMessage.Text = "Text Message (" + cnt.ToString() + "/1600)";
            }            
        }

        /// <summary>
        /// Handles click event for by saving the schedule entered by user in WCF.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void btnSaveNotificationSchedule_Click(object sender, RoutedEventArgs e)
        {
            // The save needs a selected template, a start date, days in advance and at least one
            // of email, text or voice.
            if (cboScheduleNotificationTemplate == null ||
                    cboScheduleNotificationTemplate.SelectedItem == null ||
                    dateSchedStartDate == null ||
                    dateSchedStartDate.Value == null ||
                    string.IsNullOrEmpty(txtSchNumDays.Text) ||
                    (chkScheduleEmail.IsChecked != true &&
                    chkScheduleText.IsChecked != true &&
                    chkScheduleVoice.IsChecked != true))
            {
                // When this check fails, nothing is built or sent and the form keeps its values.
                // Check boxes whose IsChecked is null count as unchecked here.
                MessageBox.Show("Missing Required fields: notification template, start date, number of days in advance and notification type (any one or more of the following options: email, text or voice) ");
                return;
            }


            // The new schedule is always built from the form. When an existing schedule is
            // selected, its fields are later copied across instead of sending this object.
            NotificationSchedule sched = new NotificationSchedule();

            if (ckbxSchExpire.IsChecked == true)
            {
                // The save check above does not test the expire date, so it is tested here.
                if (dateSchedExpireDate.Value == null)
                {
                    MessageBox.Show("Missing required expire date.");
                    return;
                }
                sched.ExpireDate = (DateTime)dateSchedExpireDate.Value;
            }
            else
            {
                // With expiry off, ExpireDate is set to the fixed value 1 January 1900 23:59:59,
                // and DoesSchTaskExpire records false from the check box.
                sched.ExpireDate = new DateTime(1900, 1, 1, 23, 59, 59);
            }

            if (dateSchedStartDate != null)
            {
                // TimeZoneInfo.ConvertTime treats a DateTime of Unspecified or Local kind as local
                // machine time. On a machine at UTC-7, a start of 08:00 is stored as 15:00 UTC.
                // The expire date is not converted.
                var startDate = System.TimeZoneInfo.ConvertTime((DateTime)dateSchedStartDate.Value, TimeZoneInfo.Utc);
                sched.StartDate = startDate;
            }

            // The client id, creator email and time zone come from the shared App state. A new
            // schedule is stamped with its creator and creation time here.
            sched.ScheduleViewerClientId = ((App)Application.Current).ClientData.ScheduleViewerClientId;
            sched.CreBy = ((App)Application.Current).User.Email;
            sched.CreDateTime = UtilTool.NowForClient();
            // These casts from bool? throw InvalidOperationException if a box is in the
            // indeterminate state. Locked below is compared with true, so null reads as false
            // there.
            sched.DoesSchTaskExpire = (bool)ckbxSchExpire.IsChecked;
            sched.TimeZoneId = ((App)Application.Current).ClientData.TimeZoneId;
            sched.RunOnSunday = (bool)ckbxSchSunday.IsChecked;
            sched.RunOnMonday = (bool)ckbxSchMonday.IsChecked;
            sched.RunOnTuesday = (bool)ckbxSchTuesday.IsChecked;
            sched.RunOnWednesday = (bool)ckbxSchWednesday.IsChecked;
            sched.RunOnThursday = (bool)ckbxSchThursday.IsChecked;
            sched.RunOnFriday = (bool)ckbxSchFriday.IsChecked;
            sched.RunOnSaturday = (bool)ckbxSchSaturday.IsChecked;
            sched.IsEnabled = (bool)ckbxSchEnabled.IsChecked;
            sched.Locked = ckbxSchLocked.IsChecked == true;

            if (!string.IsNullOrEmpty(txtSchNumDays.Text))
            {
                // Non-numeric text is rejected here. The earlier check only rejects empty
                // input.
                int numDays;
                // TryParse accepts an optional sign and surrounding white space. "7" becomes 7;
                // "7.5" and "seven" are rejected; "-3" passes.
                if (!int.TryParse(txtSchNumDays.Text, out numDays))
                {
                    MessageBox.Show("Number of days in advance must be a whole number.");
                    return;
                }
                sched.NumberDaysInAdvance = numDays;

            }
            else
            {
                MessageBox.Show("Missing required number of days in advance.");
                return;
            }

            // SelectedItem was checked for null at the start. The template's name and prefix code
            // are stored on the schedule, not the template object.
            NotificationTemplate template = (NotificationTemplate)cboScheduleNotificationTemplate.SelectedItem;
            if (template != null)
            {
                sched.Template = template.Name;
                sched.TemplatePrefixCode = template.PrefixCode;
            }

            // The funding source multi-select gives three forms. None selected means "ALL" with id
            // 0. One selected stores its name, id and a one-id string. Two or more store "See
            // List", id -1 and the ids joined by commas.
            var FundingSourceList = cboSchFundingSource.SelectedItems;
            if (FundingSourceList.Count > 1)
            {
                sched.FundingSourceName = "See List";
                sched.FundingSourceId = -1;

                foreach (FundingSource item in FundingSourceList)
                {
                    if (item != null)
                    {
                        // The first non-null item starts the string and each later one is appended
                        // after a comma. Selecting sources 3 and 7 gives "3,7". Null entries are
                        // skipped and do not add empty slots.
                        if (string.IsNullOrEmpty(sched.FundingSourceStringList))
                        {
                            sched.FundingSourceStringList = item.FundingSourceId.ToString();

                        }
                        else
                        {
                            sched.FundingSourceStringList = sched.FundingSourceStringList + "," + item.FundingSourceId.ToString();
                        }

                        // In the multi-select case each source object is also added to
                        // FundingSourceList. In the single-source case that list is not filled
                        // here, only the string, name and id.
                        sched.FundingSourceList.Add(item);
                    }
                }
            }

            if (FundingSourceList.Count == 1)
            {
                foreach (FundingSource source in FundingSourceList)
                {
                    if (source != null)
                    {
                        sched.FundingSourceStringList = source.FundingSourceId.ToString();
                        sched.FundingSourceName = source.Name;
                        sched.FundingSourceId = source.FundingSourceId;
                    }
                }

            }

            else if (FundingSourceList.Count == 0)
            {
                sched.FundingSourceName = "ALL";
                sched.FundingSourceId = 0;
            }

            // These casts assume two-state check boxes, like the day flags above. The earlier
            // check has already made sure at least one of the three is checked.
            sched.EmailNotify = (bool)chkScheduleEmail.IsChecked;
            sched.VoiceNotify = (bool)chkScheduleVoice.IsChecked;
            sched.SmsNotify = (bool)chkScheduleText.IsChecked;

            // The first checked box in this order wins: one time, daily, weekly, monthly, yearly.
            // If none is checked, Frequency is not set here.
            if (checkBoxSchOneTime.IsChecked == true)
            {
                sched.Frequency = "One time";

            }
            else if (checkBoxSchDaily.IsChecked == true)
            {
                sched.Frequency = "Daily";
            }
            else if (checkBoxSchWeekly.IsChecked == true)
            {
                sched.Frequency = "Weekly";
            }
            else if (checkBoxSchMonthly.IsChecked == true)
            {
                sched.Frequency = "Monthly";
            }
            else if (checkBoxSchYearly.IsChecked == true)
            {
                sched.Frequency = "Yearly";
            }

            // Editing updates the selected schedule in place and sends that object. Its id,
            // ScheduleViewerClientId, CreBy and CreDateTime are not copied from sched, so they
            // keep their values, and ModBy and ModDateTime record this edit.
            if (_selectedSavedSchedule != null)
            {
                _selectedSavedSchedule.DoesSchTaskExpire = sched.DoesSchTaskExpire;
                _selectedSavedSchedule.TemplatePrefixCode = sched.TemplatePrefixCode;
                _selectedSavedSchedule.Template = sched.Template;
                _selectedSavedSchedule.EmailNotify = sched.EmailNotify;
                _selectedSavedSchedule.ExpireDate = sched.ExpireDate;
                _selectedSavedSchedule.Frequency = sched.Frequency;
                _selectedSavedSchedule.FundingSourceId = sched.FundingSourceId;
                _selectedSavedSchedule.FundingSourceName = sched.FundingSourceName;
                _selectedSavedSchedule.IsEnabled = sched.IsEnabled;
                _selectedSavedSchedule.Locked = sched.Locked;
                // The saved schedule's list is cleared and refilled, so it matches the string list.
                _selectedSavedSchedule.FundingSourceList.Clear();
                _selectedSavedSchedule.FundingSourceList.AddRange(sched.FundingSourceList);
                _selectedSavedSchedule.FundingSourceStringList = sched.FundingSourceStringList;
                _selectedSavedSchedule.ModBy = ((App)Application.Current).User.Email;
                _selectedSavedSchedule.ModDateTime = UtilTool.NowForClient();
                _selectedSavedSchedule.NumberDaysInAdvance = sched.NumberDaysInAdvance;
                _selectedSavedSchedule.VoiceNotify = sched.VoiceNotify;
                _selectedSavedSchedule.SmsNotify = sched.SmsNotify;
                _selectedSavedSchedule.RunOnSunday = sched.RunOnSunday;
                _selectedSavedSchedule.RunOnMonday = sched.RunOnMonday;
                _selectedSavedSchedule.RunOnTuesday = sched.RunOnTuesday;
                _selectedSavedSchedule.RunOnWednesday = sched.RunOnWednesday;
                _selectedSavedSchedule.RunOnThursday = sched.RunOnThursday;
                _selectedSavedSchedule.RunOnFriday = sched.RunOnFriday;
                _selectedSavedSchedule.RunOnSaturday = sched.RunOnSaturday;
                _selectedSavedSchedule.StartDate = sched.StartDate;
                _selectedSavedSchedule.TimeZoneId = ((App)Application.Current).ClientData.TimeZoneId;


                // Each save gets a client from App and attaches the completion handler before the
                // call starts. This method returns before the service answers, and the reply
                // arrives in client_UpdateNotificationScheduleCompleted.
                ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
                client.UpdateNotificationScheduleCompleted += new EventHandler<UpdateNotificationScheduleCompletedEventArgs>(client_UpdateNotificationScheduleCompleted);
                client.UpdateNotificationScheduleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, ((App)Application.Current).User.Email, _selectedSavedSchedule);

            }
            else
            {
                // A new schedule is sent through the same service call as an edit, with the same
                // token, client id and user email arguments.
                ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
                client.UpdateNotificationScheduleCompleted += new EventHandler<UpdateNotificationScheduleCompletedEventArgs>(client_UpdateNotificationScheduleCompleted);
                client.UpdateNotificationScheduleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, ((App)Application.Current).User.Email, sched);

            }


        }

        /// <summary>
        /// Handles notification test send based on template contents entered.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void btnNoteTest_Click(object sender, RoutedEventArgs e)
        {
            // The recipient check depends on the selected preview tab's header text. Headers other
            // than "Email", "Voice" or "Text" skip both checks and send with whatever is in the
            // boxes.
            var parent = (TabItem)tcNotificationPreview.SelectedItem;
            if (parent.Header.ToString().Equals("Email"))
            {
                // EmailAddressAttribute.IsValid accepts null, so this check only rejects non-empty
                // text without a valid address form.
                if (!new EmailAddressAttribute().IsValid(txtNoteEmailAddressTest.Text))
                {
                    MessageBox.Show("Please, enter a valid email address.", "Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtNoteEmailAddressTest.Focus();
                    return;
                }
            }
            else if (parent.Header.ToString().Equals("Voice") || parent.Header.ToString().Equals("Text"))
            {
                // Both patterns are anchored only at the start. Input "6021023456" matches the
                // first one and the text box itself is rewritten to "+16021023456", so a second
                // click matches the "+1" pattern and is not prefixed again.
                if (Regex.Match(txtNotePhoneNumberTest.Text, @"^((\d{10}?))").Success)
                {
                    txtNotePhoneNumberTest.Text = "+1" + txtNotePhoneNumberTest.Text;
                }
                else if (!Regex.Match(txtNotePhoneNumberTest.Text, @"^((\+1\d{10}?))").Success)
                {
                    // Input that neither starts with ten digits nor starts with "+1" and ten
                    // digits stops here, and focus returns to the phone box.
                    MessageBox.Show("Please, enter a valid telephone number that matches format +16021023456.", "Message", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtNotePhoneNumberTest.Focus();
                    return;
                }
            }
            
            var testPhoneNumber = txtNotePhoneNumberTest.Text;
            var testemailAddress = txtNoteEmailAddressTest.Text;
            // apipath stays empty and is passed to the service as an empty string.
            var apipath = string.Empty;
            
            var customerId = 0;
            string languageCode = "Default";
            var tripGUIDList = new ObservableCollection<Guid>();

            // IsChecked.Value throws if the default template box is indeterminate. When it is
            // checked, the saved template combo box is ignored.
            if (checkBoxPreviewUseDefaultTemplate.IsChecked.Value)
            {
                languageCode = "Default";

            }
            else
            {
                var template = (NotificationTemplate)cboPreviewSavedTemplates.SelectedItem;
                if (template != null)
                {

                    // The language code sent to the service comes from the template. A "Default"
                    // type template with prefix "Den-US" sends an empty code, any other template
                    // sends its own PrefixCode, and no selection sends "Default".
                    if (template.TemplateType.Equals("Default"))

                    {
                        if (template.PrefixCode.Equals("Den-US"))
                        {
                            languageCode = "";

                        }
                        else
                            languageCode = template.PrefixCode;

                    }
                    else
                        languageCode = template.PrefixCode;
                }
                else
                    languageCode = "Default";
            }

            // This check comes after any phone number rewrite above, so a "+1" prefix added there
            // stays in the box even when no trip is selected.
            if (_selectedCustomerTrips.Count == 0)
            {
                MessageBox.Show("Please, select a trip.", "Message", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // All selected trip GUIDs are sent, but only one customer id: after the loop it holds
            // the CustomerId of the last trip in the collection.
            foreach (SchTrip trip in _selectedCustomerTrips)
            {
                tripGUIDList.Add(trip.TripGUID);
                customerId = trip.CustomerId;
            }



            ReportingServiceClient client = ((App)Application.Current).GetReportServiceClient();
            client.SendAllTestNotificationsCompleted += new EventHandler<SendAllTestNotificationsCompletedEventArgs>(client_SendAllNotificationsCompleted);
            // The test send is asynchronous; its result arrives in
            // client_SendAllNotificationsCompleted. activePreviewTab's text tells the service
            // which channel to test.
            client.SendAllTestNotificationsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, customerId, testPhoneNumber,
                testemailAddress, tripGUIDList, activePreviewTab.ToString(), languageCode, apipath);

            // The tab name is lowercased with "Tab" removed, so a value whose text is "EmailTab"
            // gives "email". This message appears as soon as the request is sent, before the
            // service has replied.
            string activePreviewTabStr = activePreviewTab.ToString().Replace("Tab", "").ToLower();
            MessageBox.Show("Completed processing your " + activePreviewTabStr + " notification");

        }

        /// <summary>
        /// Handles check event for check box with option to show all schedule history or to show only running scheduled and retry log history.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void checkBoxShowAllHistory_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking both go to ProcessHistoryCheckBox, which gets the box itself
            // and reads its state from there.
            ProcessHistoryCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Handles uncheck event for check box with option to show all schedule history or to show only running scheduled and retry log history.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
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
        /// Handles check event for schedule expire checkbox.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void checkBoxSchExpire_Checked(object sender, RoutedEventArgs e)
        {
            // Both expire box handlers pass the sender to ProcessExpireDateCheckBox. If the sender
            // were not a CheckBox, the null it receives would throw when read.
            ProcessExpireDateCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Handles uncheck event for schedule expire checkbox.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void checkBoxSchExpire_Unchecked(object sender, RoutedEventArgs e)
        {
            ProcessExpireDateCheckBox(sender as CheckBox);
        }

        /// <summary>
        /// Utility method to enable and show or disable, hide and clear the expire date picker based on if the expire check option is checked.
        /// </summary>
        /// <param name="checkBox">Checkbox item control.</param>
        private void ProcessExpireDateCheckBox(CheckBox checkBox)
        {

            // Unchecking also clears the picker's value. A date entered earlier is therefore gone
            // if expiry is switched off and on again, and the save handler then asks for a new
            // one.
            if (checkBox.IsChecked.Value)
            {

                this.dateSchedExpireDate.IsEnabled = true;
                this.dateSchedExpireDate.Visibility = Visibility.Visible;
            }
            else
            {
                this.dateSchedExpireDate.IsEnabled = false;
                this.dateSchedExpireDate.Visibility = Visibility.Hidden;
                this.dateSchedExpireDate.Value = null;
            }
        }
    }
}
