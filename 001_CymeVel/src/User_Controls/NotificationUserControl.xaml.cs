/*
 * Code-behind for a notification template editor, whose button handlers do one of three things to
 * a template text box: empty it, overwrite it with a fixed default template, or insert a
 * merge-field placeholder at the caret. Placeholder buttons choose their target in two steps. The
 * handler first switches on activeTemplateTab to pick the tab. The email and facility tabs each
 * hold a subject and a body box, so for them a helper then switches on currentActiveField to pick
 * the box. The voice, text and both proximity tabs each hold one box, so the handler inserts there
 * directly. Both selector values are shared state that must already be set when a button is
 * clicked, and a value that no case matches makes the click do nothing.
 */
using SchAlgoLib.Model;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {
        /// <summary>
        /// Identifies which template tab is being edited; every placeholder handler switches on
        /// activeTemplateTab against these six values to choose its text box. A tab added here also
        /// needs a case in each handler, or clicks on that tab fall into default and insert
        /// nothing.
        /// </summary>
        private enum setupNotificationTab
        {
            EmailTab, 
            FacilityTab,
            VoiceTab,
            TextTab,
            ProximityVoiceTab,
            ProximityTextTab
        }

        /// <summary>
        /// Names which subject or body box is the insertion target. The email-tab helpers honour
        /// only the first two values and the facility-tab helpers only the last two, so a click on
        /// the email tab while a facility value is still set (or the reverse) inserts nothing.
        /// </summary>
        private enum activeField
        {
            SubjectFieldIsActive,
            EmailBodyIsActive,
            FacilitySubjectFieldIsActive,
            FacilityEmailBodyIsActive
        }

        /// <summary>
        /// Overwrites the facility email body with a fixed template, discarding whatever was typed
        /// without asking. The brace tokens such as {FacilityTable} and {CompanyName} are stored as
        /// literal text; nothing here replaces them with real values.
        /// </summary>
        private void btnNoteFacilityEmailBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            // A regular string, not a verbatim one, so each \n becomes a real line feed; the
            // doubled \n\n puts blank lines between the greeting, the paragraph, the table token
            // and the signature block.
            txtNoteFacilityEmailBody.Text = "Dear Facility Patient Services,\n\n" +
                                            "Below is a list of scheduled transportation scheduled with your residents " +
                                            "that have scheduled transportation with {CompanyName}. If you have any questions " +
                                            "regarding this email please contact us at {CompanyPhone} or if you receive " +
                                            "this email in error please contact us so we can update the email address.\n\n" +
                                            "{FacilityTable}\n\n" +
                                            "Thank you!\n\n" +
                                            "{CompanyName}\n" +
                                            "{CompanyAddress}\n" +
                                            "{CompanyPhone}\n" +
                                            "{CompanyEmail}\n";
        }

        /// <summary>
        /// Empties only the regular email subject; the body and both facility boxes keep their
        /// text.
        /// </summary>
        private void btnNoteClearEmailSubject_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailSubject.Text = "";
        }

        /// <summary>
        /// Empties only the facility email subject, independent of the regular email subject box.
        /// </summary>
        private void btnNoteClearFacilityEmailSubject_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailSubject.Text = "";
        }

        /// <summary>
        /// Replaces the whole subject rather than inserting at the caret as the placeholder buttons
        /// do, so any text already in the box is lost.
        /// </summary>
        private void btnNoteEmailSubjectLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            // Verbatim string with no escapes; the braces are plain characters, not string
            // interpolation, so the tokens reach the box unchanged.
            txtNoteEmailSubject.Text = @"{CompanyName} Reminder pickup on {PickupDateTime}";
        }

        /// <summary>
        /// The facility subject default uses the date-only {PickupDate} token, while the regular
        /// email subject uses {PickupDateTime}.
        /// </summary>
        private void btnNoteFacilityEmailSubjectLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailSubject.Text = @"{CompanyName}  Facility Transportation for {PickupDate}";
        }

        /// <summary>
        /// Empties the voice message box; the proximity voice box is separate and keeps its text.
        /// </summary>
        private void btnNoteClearVoiceBody_Click(object sender, RoutedEventArgs e)
        {
            txtNotePhoneCall.Text = "";
        }

        /// <summary>
        /// Overwrites the voice message with a default script. Its text is identical to the
        /// text-message default below, but the two are separate literals, so editing one leaves the
        /// other unchanged.
        /// </summary>
        private void btnNoteVoiceBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNotePhoneCall.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
        }

        /// <summary>
        /// Empties the text-message body; the proximity text box is separate and keeps its text.
        /// </summary>
        private void btnNoteClearTextBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteTextMsgBody.Text = "";
        }

        /// <summary>
        /// Overwrites the text-message body with the same wording as the voice default, using the
        /// {CompanyName}, {PickupDateTime} and {CompanyPhone} tokens.
        /// </summary>
        private void btnNoteTextBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteTextMsgBody.Text = @"Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
        }

        /// <summary>
        /// Inserts the first-name placeholder into the box for the active tab. String.Insert at
        /// SelectionStart ignores SelectionLength, so selected text is not replaced and the
        /// placeholder lands in front of it. Example: with "Dear ," and the caret at 5, the result
        /// is "Dear " + the FieldText result + ",". On an empty box SelectionStart is 0, so the box
        /// ends up holding only the placeholder.
        /// </summary>
        private void btnNoteFirstName_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                // Email and facility tabs each hold two boxes, so they defer to helpers that also
                // check currentActiveField.
                case setupNotificationTab.EmailTab:
                    AddFirstNameToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddFirstNameToFacilityTab();
                    break;
                // Single-box tabs need no active-field check: the text is rebuilt from the old
                // value plus the placeholder and assigned back in one step.
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                // The proximity tabs write to their own boxes, separate from the plain voice and
                // text boxes handled above.
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                // None of the six defined tabs reach this branch; it only catches a value of
                // activeTemplateTab outside the enum.
                default:
                    break;
            }
        }




        /// <summary>
        /// Second-level dispatch for the email tab, choosing the subject or the body box by
        /// currentActiveField.
        /// </summary>
        private void AddFirstNameToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                // The two facility values land here, so nothing is inserted when the email tab is
                // active but a facility box was last marked active.
                default:
                    break;
            }
        }

        /// <summary>
        /// Second-level dispatch for the facility tab, choosing the facility subject or the
        /// facility body box; it accepts only the two facility values of currentActiveField.
        /// </summary>
        private void AddFirstNameToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                // The email subject and body values land here, leaving both facility boxes
                // unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Same two-step routing as the first-name handler, but inserting the last-name
        /// placeholder. Each placeholder button repeats this full switch, so a change to the tab
        /// list or the box names must be made in every handler to keep them consistent.
        /// </summary>
        private void btnNoteLastName_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddLastNameToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddLastNameToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the last-name placeholder into the email subject or body at that box's caret,
        /// depending on currentActiveField.
        /// </summary>
        private void AddLastNameToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the last-name placeholder into the facility subject or body, depending on
        /// currentActiveField.
        /// </summary>
        private void AddLastNameToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the combined pickup date-and-time placeholder at the caret of the active tab's
        /// box, routing the email and facility tabs through their helpers.
        /// </summary>
        private void btnNotePickupDateTime_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddPickupDateTimeToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddPickupDateTimeToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Email-tab helper for the pickup date-and-time placeholder; with neither email value
        /// active it changes nothing.
        /// </summary>
        private void AddPickupDateTimeToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the pickup date-and-time placeholder; inserting into a subject
        /// does not change the body, because each box keeps its own caret and text.
        /// </summary>
        private void AddPickupDateTimeToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the date-only pickup placeholder. It follows the same routing as the
        /// date-and-time button but passes notificationFields.PickupDate to FieldText.
        /// </summary>
        private void btnNotePickupDate_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddPickupDateToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddPickupDateToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Email-tab helper for the date-only pickup placeholder, chosen by currentActiveField.
        /// </summary>
        private void AddPickupDateToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the date-only pickup placeholder, the same token used by the
        /// facility subject default.
        /// </summary>
        private void AddPickupDateToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the time-only pickup placeholder. Together with the date-only button it lets a
        /// template show date and time apart instead of using the combined token.
        /// </summary>
        private void btnNotePickupTime_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddPickupTimeToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddPickupTimeToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Email-tab helper for the time-only pickup placeholder.
        /// </summary>
        private void AddPickupTimeToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the time-only pickup placeholder; a facility value of
        /// currentActiveField is required, or the click has no effect.
        /// </summary>
        private void AddPickupTimeToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the pickup address placeholder into the active tab's box. Repeated clicks insert
        /// repeated copies, because nothing checks whether the token is already present.
        /// </summary>
        private void btnNotePickupAddress_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddPickupAddressToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddPickupAddressToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Email-tab helper for the pickup address placeholder.
        /// </summary>
        private void AddPickupAddressToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the pickup address placeholder.
        /// </summary>
        private void AddPickupAddressToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the drop-off address placeholder. The button name says DropOff while the helpers
        /// and the notificationFields member say Dropoff.
        /// </summary>
        private void btnNoteDropOffAddress_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddDropoffAddressToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddDropoffAddressToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the drop-off address placeholder, picking the subject or body by
        /// currentActiveField.
        /// </summary>
        private void AddDropoffAddressToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the drop-off address placeholder.
        /// </summary>
        private void AddDropoffAddressToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts the drop-off date-and-time placeholder, sending the email and facility tabs to
        /// their drop-off date-and-time helpers and writing the single-box tabs directly at their
        /// caret.
        /// </summary>
        private void btnNoteDropOffDateTime_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddDropoffDateTimeToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddDropoffDateTimeToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                // Reached only for a tab value outside the six defined ones, leaving every box
                // unchanged.
                default:
                    break;
            }
        }

    }
}
