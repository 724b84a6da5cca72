/*
 * Fills the notification template editor from stored settings and turns the schedule form into a
 * NotificationSchedule sent to the report service. initNoticationUIElements reads the shared
 * _notificationSettingsList and uses prefixNotificationSettings to pick the language-specific
 * keys. It falls back to unprefixed keys and built-in reminder text only when the prefix is
 * Den-US. notificationBody_OnTextChanged keeps the text message counter label in step with its
 * box. btnSaveNotificationSchedule_Click validates the form, builds a schedule, and either copies
 * it onto _selectedSavedSchedule or sends the new object; both paths call
 * UpdateNotificationScheduleAsync with client_UpdateNotificationScheduleCompleted attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.ReportService;
using CymeVel.SVServiceReference2;
using CymeVel.Tools;
using SVModel;
using Setting = CymeVel.SVServiceReference2.Setting1;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl_orig.xaml
    /// </summary>
    public partial class NotificationUserControl_orig : UserControl
    {
        /// <summary>
        /// The settings part runs only when both _selectedTemplateType and
        /// _templateLanguageSelected are set; otherwise the setup tabs are swapped for the blank
        /// area. Each text box is filled by looking up its template key in the settings list.
        /// </summary>
        private void initNoticationUIElements()
        {
            // en_US decides whether unprefixed keys may be used as a fallback; the default texts
            // further down test the same prefix again directly.
            bool en_US = prefixNotificationSettings == "Den-US";
            if (_selectedTemplateType != null && _templateLanguageSelected != null)
            {
                // The template's flag seeds all four response-required boxes, and a null
                // _selectedTemplate counts as not required. Matching settings read below can then
                // override each box.
                if (_selectedTemplate != null && _selectedTemplate.IsResponseRequired)
                {
                    chkProxVoiceResponseIsRequired.IsChecked = true;
                    chkProxTextResponseIsRequired.IsChecked = true;
                    chkTextResponseIsRequired.IsChecked = true;
                    chkVoiceResponseIsRequired.IsChecked = true;
                } else
                {
                    chkProxVoiceResponseIsRequired.IsChecked = false;
                    chkProxTextResponseIsRequired.IsChecked = false;
                    chkTextResponseIsRequired.IsChecked = false;
                    chkVoiceResponseIsRequired.IsChecked = false;
                }
                // With no settings list, every text box keeps whatever it held before; only the
                // checkboxes were reset above.
                if (_notificationSettingsList != null)
                {
                    // A setting applies when its Type contains both "_IsResponseRequired" and the
                    // current prefix anywhere in the string, not only at the start.
                    var isResponseRequiredSettings = _notificationSettingsList.Where(s => s.Type.Contains("_IsResponseRequired") && s.Type.Contains(prefixNotificationSettings));
                    if (isResponseRequiredSettings.Any())
                    {
                        foreach (var irr in isResponseRequiredSettings)
                        {
                            bool isRequired = false;
                            // If the value is missing or is not "true" or "false", TryParse leaves
                            // isRequired as false, so the box ends up unchecked.
                            bool.TryParse(irr.Value, out isRequired);
                            // The Type picks the checkbox, and a setting that names none of the
                            // four templates is skipped. If several settings match the same box,
                            // the last one in the list wins.
                            if (irr.Type.Contains("NotifyProxVoiceTemplate")) chkProxVoiceResponseIsRequired.IsChecked = isRequired;
                            else if (irr.Type.Contains("NotifyTextProxSMSTemplate")) chkProxTextResponseIsRequired.IsChecked = isRequired;
                            else if (irr.Type.Contains("NotifyTextSMSTemplate")) chkTextResponseIsRequired.IsChecked = isRequired;
                            else if (irr.Type.Contains("NotifyVoiceTemplate")) chkVoiceResponseIsRequired.IsChecked = isRequired;
                        }
                    }

                    // Each block below follows one pattern: the exact key prefix plus name is
                    // tried first, then the unprefixed name if the prefix is Den-US. A found value
                    // other than "N/A" is shown; otherwise other prefixes get an empty box and
                    // Den-US gets built-in text. Example: prefix "Den-US", no
                    // "Den-USNotifyEmailBodyTemplate", and "NotifyEmailBodyTemplate" set to "N/A"
                    // gives the default reminder below.
                    var emailBodySetting = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyEmailBodyTemplate").FirstOrDefault();
                    if (emailBodySetting == null && en_US) emailBodySetting = _notificationSettingsList.Where(x => x.Type == "NotifyEmailBodyTemplate").FirstOrDefault();
                    if (emailBodySetting != null && !emailBodySetting.Value.Equals("N/A")) txtNoteEmailBody.Text = emailBodySetting.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteEmailBody.Text = string.Empty;
                    else txtNoteEmailBody.Text = "Hello,\n\nThis message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}." +
                             "\n\nPlease confirm your appointment by clicking the confirm appointment link or to request a cancellation click the request a cancellation link:\n\nThank you!\n\n{CompanyName}\n{CompanyAddress}\n{CompanyPhone}\n{CompanyEmail}\n"; 

                    // FirstOrDefault takes the first match, so a duplicate key does not fail here.
                    var voiceCallSetting = _notificationSettingsList.Where(x => x.Type == prefixNotificationSettings + "NotifyVoiceTemplate").FirstOrDefault();
                    if (voiceCallSetting == null && en_US) voiceCallSetting = _notificationSettingsList.Where(x => x.Type == "NotifyVoiceTemplate").FirstOrDefault();
                    if (voiceCallSetting != null && !voiceCallSetting.Value.Equals("N/A")) txtNotePhoneCall.Text = voiceCallSetting.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNotePhoneCall.Text = string.Empty;
                    else txtNotePhoneCall.Text = prefixNotificationSettings.Equals("Den-US") ? "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}." : "";

                    // Unlike the other lookups, SingleOrDefault throws InvalidOperationException
                    // if the list holds two settings with the same text reminder key.
                    var textRemindSetting = _notificationSettingsList.SingleOrDefault(x => x.Type == prefixNotificationSettings + "NotifyTextSMSTemplate");
                    if (textRemindSetting == null && en_US) textRemindSetting = _notificationSettingsList.Where(x => x.Type == "NotifyTextSMSTemplate").SingleOrDefault();
                    if (textRemindSetting != null && !textRemindSetting.Value.Equals("N/A")) txtNoteTextMsgBody.Text = textRemindSetting.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteTextMsgBody.Text = string.Empty;
                    else txtNoteTextMsgBody.Text = prefixNotificationSettings.Equals("Den-US") ? "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}." : "";

                    // The proximity call falls back to the same Den-US default text as the regular
                    // voice call.
                    var textProxVoice = _notificationSettingsList.FirstOrDefault(x => x.Type == prefixNotificationSettings + "NotifyProxVoiceTemplate");
                    if (textProxVoice == null && en_US) textProxVoice = _notificationSettingsList.FirstOrDefault(x => x.Type == "NotifyProxVoiceTemplate");
                    if (textProxVoice != null && !textProxVoice.Value.Equals("N/A")) txtNoteProximityPhoneCall.Text = textProxVoice.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteProximityPhoneCall.Text = string.Empty;
                    else txtNoteProximityPhoneCall.Text = prefixNotificationSettings.Equals("Den-US") ? "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}." : "";

                    var textProxReminder = _notificationSettingsList.FirstOrDefault(x => x.Type == prefixNotificationSettings + "NotifyTextProxSMSTemplate");
                    if (textProxReminder == null && en_US) textProxReminder = _notificationSettingsList.FirstOrDefault(x => x.Type == "NotifyTextProxSMSTemplate");
                    if (textProxReminder != null && !textProxReminder.Value.Equals("N/A")) txtNoteProximityTextMsgBody.Text = textProxReminder.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteProximityTextMsgBody.Text = string.Empty;
                    else txtNoteProximityTextMsgBody.Text = prefixNotificationSettings.Equals("Den-US") ? "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}." : "";

                    // The Den-US default subject keeps the {CompanyName} and {PickupDateTime}
                    // placeholders used in the bodies.
                    var notifyFacSubject = _notificationSettingsList.FirstOrDefault(x => x.Type == prefixNotificationSettings + "NotifyFacSubjectTemplate");
                    if (notifyFacSubject == null && en_US) notifyFacSubject = _notificationSettingsList.FirstOrDefault(x => x.Type == "NotifyFacSubjectTemplate");
                    if (notifyFacSubject != null && !notifyFacSubject.Value.Equals("N/A")) txtNoteFacilityEmailSubject.Text = notifyFacSubject.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteFacilityEmailSubject.Text = string.Empty;
                    else txtNoteFacilityEmailSubject.Text = prefixNotificationSettings.Equals("Den-US") ? "{CompanyName} Reminder pickup on {PickupDateTime}" : "";
 
                    // Both arms of the Den-US default are empty, so a missing or "N/A" reply-to
                    // address leaves this box empty for every prefix.
                    var notifyFacReplyTo = _notificationSettingsList.FirstOrDefault(x => x.Type == prefixNotificationSettings + "NotifyFacReplyToAddress");
                    if (notifyFacReplyTo == null && en_US) notifyFacReplyTo = _notificationSettingsList.FirstOrDefault(x => x.Type == "NotifyFacReplyToAddress");
                    if (notifyFacReplyTo != null && !notifyFacReplyTo.Value.Equals("N/A")) txtNoteFacilityEmailFromAddress.Text = notifyFacReplyTo.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteFacilityEmailFromAddress.Text = string.Empty;
                    else txtNoteFacilityEmailFromAddress.Text = prefixNotificationSettings.Equals("Den-US") ? "" : "";

                    // As with the reply-to address, a missing or "N/A" facility body ends up empty
                    // for every prefix.
                    var notifyFacEmailBody = _notificationSettingsList.FirstOrDefault(x => x.Type == prefixNotificationSettings + "NotifyFacBodyTemplate");
                    if (notifyFacEmailBody == null && en_US) notifyFacEmailBody = _notificationSettingsList.FirstOrDefault(x => x.Type == "NotifyFacBodyTemplate");
                    if (notifyFacEmailBody != null && !notifyFacEmailBody.Value.Equals("N/A")) txtNoteFacilityEmailBody.Text = notifyFacEmailBody.Value;
                    else if (!prefixNotificationSettings.Equals("Den-US")) txtNoteFacilityEmailBody.Text = string.Empty;
                    else txtNoteFacilityEmailBody.Text = prefixNotificationSettings.Equals("Den-US") ? "" : "";
                }
            }
            else
            {
                // With no template type or language chosen, the setup tabs and the custom name
                // description are hidden and the blank area is shown; no box or checkbox is reset.
                tcNotificationSetup.Visibility = Visibility.Hidden;
                borderBlankSetupArea.Visibility = Visibility.Visible;
                customTemplateNameDescription.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shared handler where only the text message box updates a label. Example: 160 characters
        /// shows "Text Message (160/1600)". The limit is not enforced here, and a sender that is
        /// not a TextBox makes the cast throw.
        /// </summary>
        private void notificationBody_OnTextChanged(object sender, RoutedEventArgs e)
        {
            if (((TextBox)sender).Name.Equals("txtNoteTextMsgBody"))
            {
                int totalChar = txtNoteTextMsgBody.Text.Length;
                lblNoteTextMessage.Text = "Text Message (" + totalChar + "/1600)";
            }
        }

        /// <summary>
        /// Works in this order: validation, expiry, UTC start date, audit and weekday flags, days
        /// in advance, template, funding sources, channels and frequency. It then saves either by
        /// updating the selected saved schedule or by sending the new object.
        /// </summary>
        private void btnSaveNotificationSchedule_Click(object sender, RoutedEventArgs e)
        {
            // This check requires a start date, a days-in-advance value and at least one channel.
            // It also checks that a template item is actually selected.
            if (cboScheduleNotificationTemplate == null || cboScheduleNotificationTemplate.SelectedItem == null || dateSchedStartDate == null || dateSchedStartDate.Value == null
                || string.IsNullOrEmpty(txtSchNumDays.Text) || (chkScheduleEmail.IsChecked == false && chkScheduleText.IsChecked == false && chkScheduleVoice.IsChecked == false))
            {
                MessageBox.Show("Missing Required fields: notification template, start date, number of days in advance and notification type (any one or more of the following options: email, text or voice) ");
                return;
            }
            // A fresh object is built even when editing, and its values are later copied onto
            // _selectedSavedSchedule.
            var schedNotifySetting = new NotificationSchedule();

            if (ckbxSchExpire.IsChecked == true)
            {
                // This is used only when the expiry box is checked. The value comes straight from
                // the expiry picker; the save check above does not test it, so it is tested here.
                if (dateSchedExpireDate.Value == null)
                {
                    MessageBox.Show("Missing required expire date.");
                    return;
                }
                schedNotifySetting.ExpireDate = dateSchedExpireDate.Value.Value;
            }
            else
            {
                    // With expiry off, this fixed date is stored and DoesSchTaskExpire below is
                    // set to false.
                    schedNotifySetting.ExpireDate = new DateTime(1900, 1, 1, 23, 59, 59);
            }

            if (dateSchedStartDate != null)
            {
                // ConvertTime reads the value's Kind and treats an Unspecified picker value as
                // local time. Example: 09:00 local at UTC-5 is stored as 14:00 UTC.
                var utcDateTime = TimeZoneInfo.ConvertTime(dateSchedStartDate.Value.Value, TimeZoneInfo.Utc);
                schedNotifySetting.StartDate = utcDateTime;
            }

            // The client id, creator and creation time are set only on the new object. The edit
            // path leaves these unchanged on the saved schedule and sets ModBy and ModDateTime
            // instead.
            schedNotifySetting.ScheduleViewerClientId = ((App)Application.Current).ClientData.ScheduleViewerClientId;
            schedNotifySetting.CreBy = ((App)Application.Current).User.Email;
            schedNotifySetting.CreDateTime = UtilTool.NowForClient();
            schedNotifySetting.DoesSchTaskExpire = ckbxSchExpire.IsChecked == true;
            schedNotifySetting.TimeZoneId = ((App)Application.Current).ClientData.TimeZoneId;
            schedNotifySetting.RunOnSunday = ckbxSchSunday.IsChecked == true;
            schedNotifySetting.RunOnMonday = ckbxSchMonday.IsChecked == true;
            schedNotifySetting.RunOnTuesday = ckbxSchTuesday.IsChecked == true;
            schedNotifySetting.RunOnWednesday = ckbxSchWednesday.IsChecked == true;
            schedNotifySetting.RunOnThursday = ckbxSchThursday.IsChecked == true;
            schedNotifySetting.RunOnFriday = ckbxSchFriday.IsChecked == true;
            schedNotifySetting.RunOnSaturday = ckbxSchSaturday.IsChecked == true;
            schedNotifySetting.IsEnabled = ckbxSchEnabled.IsChecked == true;
            schedNotifySetting.Locked = ckbxSchLocked.IsChecked == true;

            if (!String.IsNullOrEmpty(txtSchNumDays.Text))
            {
                // Non-numeric input such as "3d", or a value beyond the int range, is rejected here.
                int numDays;
                // TryParse accepts a leading sign, so "-2" passes and is stored as -2.
                if (!int.TryParse(txtSchNumDays.Text, out numDays))
                {
                    MessageBox.Show("Number of days in advance must be a whole number.");
                    return;
                }
                schedNotifySetting.NumberDaysInAdvance = numDays;
            }
            else
            {
                MessageBox.Show("Missing required number of days in advance.");
                return;
            }

            // This is a direct cast, so an item of another type throws InvalidCastException; the
            // null check only guards against a null item.
            var chosenNotificationTemplate = (NotificationTemplate)cboScheduleNotificationTemplate.SelectedItem;
            if (chosenNotificationTemplate != null)
            {
                schedNotifySetting.Template = chosenNotificationTemplate.Name;
                schedNotifySetting.TemplatePrefixCode = chosenNotificationTemplate.PrefixCode;
            }

            // The funding source name, id, string list and object list depend on how many items
            // are selected: more than one, exactly one, or none.
            var selectedFundingSources = cboSchFundingSource.SelectedItems;
            if (selectedFundingSources.Count > 1)
            {
                // Several sources give the name "See List" and id -1, with the ids joined by
                // commas. Example: sources 3 and 7 give "3,7", and both objects go into
                // FundingSourceList. Selected items that are not a FundingSource are skipped.
                schedNotifySetting.FundingSourceName = "See List";
                schedNotifySetting.FundingSourceId = -1;
                foreach (var item in selectedFundingSources)
                {
                    var fund = item as FundingSource;
                    if (fund != null)
                    {
                        if (String.IsNullOrEmpty(schedNotifySetting.FundingSourceStringList))
                            schedNotifySetting.FundingSourceStringList = fund.FundingSourceId.ToString();
                        else
                            schedNotifySetting.FundingSourceStringList = schedNotifySetting.FundingSourceStringList + "," + fund.FundingSourceId.ToString();
                        schedNotifySetting.FundingSourceList.Add(fund);
                    }
                }
            }
            // This is not an else-if of the block above, but with more than one item neither this
            // branch nor the zero branch runs. A single source fills the string list, name and id
            // but is not added to FundingSourceList.
            if (selectedFundingSources.Count == 1)
            {
                foreach (var item in selectedFundingSources)
                {
                    var fund = item as FundingSource;
                    if (fund != null)
                    {
                        schedNotifySetting.FundingSourceStringList = fund.FundingSourceId.ToString();
                        schedNotifySetting.FundingSourceName = fund.Name;
                        schedNotifySetting.FundingSourceId = fund.FundingSourceId;
                    }
                }
            }
            else if (selectedFundingSources.Count == 0)
            {
                // No selection means "ALL" with id 0, and FundingSourceStringList stays unset.
                schedNotifySetting.FundingSourceName = "ALL";
                schedNotifySetting.FundingSourceId = 0;
            }

            schedNotifySetting.EmailNotify = chkScheduleEmail.IsChecked == true;
            schedNotifySetting.VoiceNotify = chkScheduleVoice.IsChecked == true;
            schedNotifySetting.SmsNotify = chkScheduleText.IsChecked == true;

            // The first checked option in the order one time, daily, weekly, monthly, yearly sets
            // Frequency. If none is checked, Frequency is not assigned.
            if (checkBoxSchOneTime.IsChecked == true)
            {
                schedNotifySetting.Frequency = "One time";
            }
            else
            {
                if (checkBoxSchDaily.IsChecked == true)
                {
                    schedNotifySetting.Frequency = "Daily";
                }
                else
                {
                    if (checkBoxSchWeekly.IsChecked == true)
                    {
                        schedNotifySetting.Frequency = "Weekly";
                    }
                    else
                    {
                        if (checkBoxSchMonthly.IsChecked == true)
                        {
                            schedNotifySetting.Frequency = "Monthly";
                        }
                        else
                        {
                            if (checkBoxSchYearly.IsChecked == true)
                            {
                                schedNotifySetting.Frequency = "Yearly";
                            }
                        }
                    }
                }
            }

            // When editing, values are copied field by field onto the selected saved schedule, and
            // that object is what gets sent.
            if (_selectedSavedSchedule != null)
            {
                _selectedSavedSchedule.DoesSchTaskExpire = schedNotifySetting.DoesSchTaskExpire;
                _selectedSavedSchedule.TemplatePrefixCode = schedNotifySetting.TemplatePrefixCode;
                _selectedSavedSchedule.Template = schedNotifySetting.Template;
                _selectedSavedSchedule.EmailNotify = schedNotifySetting.EmailNotify;
                _selectedSavedSchedule.ExpireDate = schedNotifySetting.ExpireDate;
                _selectedSavedSchedule.Frequency = schedNotifySetting.Frequency;
                _selectedSavedSchedule.FundingSourceId = schedNotifySetting.FundingSourceId;
                _selectedSavedSchedule.FundingSourceName = schedNotifySetting.FundingSourceName;
                _selectedSavedSchedule.IsEnabled = schedNotifySetting.IsEnabled;
                _selectedSavedSchedule.Locked = schedNotifySetting.Locked;
                // The list is cleared and refilled, so it matches FundingSourceStringList on the
                // next line.
                _selectedSavedSchedule.FundingSourceList.Clear();
                // With exactly one source selected the copied list is empty, because that branch
                // sets only the string list, name and id.
                _selectedSavedSchedule.FundingSourceList.AddRange(schedNotifySetting.FundingSourceList);
                _selectedSavedSchedule.FundingSourceStringList = schedNotifySetting.FundingSourceStringList;
                _selectedSavedSchedule.ModBy = ((App)Application.Current).User.Email;
                _selectedSavedSchedule.ModDateTime = UtilTool.NowForClient();
                _selectedSavedSchedule.NumberDaysInAdvance = schedNotifySetting.NumberDaysInAdvance;
                _selectedSavedSchedule.VoiceNotify = schedNotifySetting.VoiceNotify;
                _selectedSavedSchedule.SmsNotify = schedNotifySetting.SmsNotify;
                _selectedSavedSchedule.RunOnSunday = schedNotifySetting.RunOnSunday;
                _selectedSavedSchedule.RunOnMonday = schedNotifySetting.RunOnMonday;
                _selectedSavedSchedule.RunOnTuesday = schedNotifySetting.RunOnTuesday;
                _selectedSavedSchedule.RunOnWednesday = schedNotifySetting.RunOnWednesday;
                _selectedSavedSchedule.RunOnThursday = schedNotifySetting.RunOnThursday;
                _selectedSavedSchedule.RunOnFriday = schedNotifySetting.RunOnFriday;
                _selectedSavedSchedule.RunOnSaturday = schedNotifySetting.RunOnSaturday;
                _selectedSavedSchedule.StartDate = schedNotifySetting.StartDate;
                // TimeZoneId is read again from client data, which gives the same value already
                // set on schedNotifySetting.
                _selectedSavedSchedule.TimeZoneId = ((App)Application.Current).ClientData.TimeZoneId;

                // A client is fetched on every click, and the completion handler is attached
                // before the async call starts.
                var rsc = ((App)Application.Current).GetReportServiceClient();
                rsc.UpdateNotificationScheduleCompleted += client_UpdateNotificationScheduleCompleted;
                rsc.UpdateNotificationScheduleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, ((App)Application.Current).User.Email, _selectedSavedSchedule);
            }
            else
            {
                // A new schedule goes through the same update call as an edit, just with the
                // freshly built object.
                var rsc = ((App)Application.Current).GetReportServiceClient();
                rsc.UpdateNotificationScheduleCompleted += client_UpdateNotificationScheduleCompleted;
                rsc.UpdateNotificationScheduleAsync(((App)Application.Current).WCFToken, ((App)Application.Current).ClientData.ScheduleViewerClientId, ((App)Application.Current).User.Email, schedNotifySetting);
            }
        }
    }
}
