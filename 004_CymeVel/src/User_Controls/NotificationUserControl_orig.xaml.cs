/*
 * Lets a user edit notification message templates: an email, a facility email, a voice call, a
 * text message and proximity voice and text versions. A user can clear a box, load a fixed default
 * wording with brace placeholders, or insert a field token where the caret sits. Two pieces of
 * state steer every insertion. activeTemplateTab chooses the template. On the two email-style
 * tabs, currentActiveField also chooses between subject and body, and the mouse-down handlers
 * update that field. Each field button switches on the tab. Single-box tabs insert into their box
 * directly, while the email-style tabs pass the work to per-tab helpers that switch on
 * currentActiveField.
 */
using Newtonsoft.Json;
using System.Drawing.Drawing2D;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;


namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl_orig : UserControl
    {




        /// <summary>
        /// Marks the facility email body as the target for later field-button clicks. Without this,
        /// a click on a field button on the facility tab would still go to whichever box was marked
        /// before, or to none.
        /// </summary>
        private void FacilityBodyTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            this.currentActiveField = activeField.FacilityEmailBodyIsActive;

        }



        /// <summary>
        /// Shared by text boxes that must not receive field tokens. OtherFieldActive matches no
        /// case in any of the Add...ToEmailTab or Add...ToFacilityTab switches, so field buttons do
        /// nothing on the email and facility tabs until a subject or body box is marked again.
        /// </summary>
        private void OtherTextBox_MouseDown(object sender, RoutedEventArgs e)
        {
            this.currentActiveField = activeField.OtherFieldActive;
        }



        #region Button handlers

        /// <summary>
        /// Clears only the reminder email body. The subject and the facility boxes keep their text.
        /// </summary>
        private void btnNoteClearEmailBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailBody.Text = "";
        }


        /// <summary>
        /// Clears only the facility email body. The facility subject is left as it is.
        /// </summary>
        private void btnNoteClearFacilityEmailBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailBody.Text = "";
        }
        /// <summary>
        /// Replaces the whole reminder email body with the default wording, discarding any edits
        /// without asking. The wording uses {PickupDateTime}, {CompanyPhone}, {CompanyName},
        /// {CompanyAddress} and {CompanyEmail} as placeholders.
        /// </summary>
        private void btnNoteEmailBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailBody.Text = "Hello,\n\nThis message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.\n\nPlease confirm your appointment by clicking the confirm appointment link or to request a cancellation click the request a cancellation link:\n\nThank you!\n{CompanyName}\n{CompanyAddress}\n{CompanyPhone}\n{CompanyEmail}\n";
        }

        /// <summary>
        /// Replaces the whole facility email body with the default wording. Unlike the reminder
        /// body, it carries a {FacilityTable} placeholder on its own line between the opening
        /// paragraph and the sign-off.
        /// </summary>
        private void btnNoteFacilityEmailBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailBody.Text = "Dear Facility Patient Services,\n\nBelow is a list of scheduled transportation scheduled with your residents that have scheduled transportation with {CompanyName}. If you have any questions regarding this email please contact us at {CompanyPhone} or if you receive this email in error please contact us so we can update the email address.\n\n{FacilityTable}\n\nThank you!\n\n{CompanyName}\n{CompanyAddress}\n{CompanyPhone}\n{CompanyEmail}\n";
        }

        /// <summary>
        /// Empties the reminder email subject line.
        /// </summary>
        private void btnNoteClearEmailSubject_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailSubject.Text = "";
        }

        /// <summary>
        /// Empties the facility email subject line.
        /// </summary>
        private void btnNoteClearFacilityEmailSubject_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailSubject.Text = "";
        }

        /// <summary>
        /// Default reminder subject, built from the {CompanyName} and {PickupDateTime}
        /// placeholders.
        /// </summary>
        private void btnNoteEmailSubjectLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteEmailSubject.Text = "{CompanyName} Reminder pickup on {PickupDateTime}";
        }

        /// <summary>
        /// The facility subject uses {PickupDate}, not {PickupDateTime}. The literal has two spaces
        /// after {CompanyName}, and they stay in the loaded text.
        /// </summary>
        private void btnNoteFacilityEmailSubjectLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteFacilityEmailSubject.Text = "{CompanyName}  Facility Transportation for {PickupDate}";
        }

        /// <summary>
        /// Empties the voice call script box, txtNotePhoneCall.
        /// </summary>
        private void btnNoteClearVoiceBody_Click(object sender, RoutedEventArgs e)
        {
            txtNotePhoneCall.Text = "";
        }

        /// <summary>
        /// Loads the voice call default, overwriting the box. The wording is the same as the text
        /// message default loaded by btnNoteTextBodyLoadDefaultText_Click.
        /// </summary>
        private void btnNoteVoiceBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNotePhoneCall.Text = "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
        }


        /// <summary>
        /// Empties the text message body box.
        /// </summary>
        private void btnNoteClearTextBody_Click(object sender, RoutedEventArgs e)
        {
            txtNoteTextMsgBody.Text = "";
        }

        /// <summary>
        /// Loads the text message default into its box, overwriting what was there. The string
        /// matches the voice default word for word, so changing one does not change the other.
        /// </summary>
        private void btnNoteTextBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
        {
            txtNoteTextMsgBody.Text = "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
        }




        /// <summary>
        /// Inserts the first-name token from FieldText into the box chosen by the active tab. If
        /// activeTemplateTab matches none of the six cases, nothing changes.
        /// </summary>
        private void btnNoteFirstName_Click(object sender, RoutedEventArgs e)
        {

            // The voice, text and proximity tabs each have one box, so they insert directly and
            // ignore currentActiveField. Only the email and facility tabs need the second switch
            // inside their helpers.
            switch (this.activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddFirstNameToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddFirstNameToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    // String.Insert puts the token before the caret and keeps any selected text
                    // rather than replacing it. Example: with text "Hi ," and SelectionStart 3,
                    // the result is "Hi " + token + ",". Assigning Text then replaces the box's
                    // whole content.
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
            }
        }
        /// <summary>
        /// Sends the first-name token to the reminder subject or body, depending on
        /// currentActiveField. The facility values, OtherFieldActive and any other value fall
        /// through with no change.
        /// </summary>
        private void AddFirstNameToEmailTab()
        {
            // Only SubjectFieldIsActive and EmailBodyIsActive act here. A facility field still
            // marked from earlier leaves this tab unchanged.
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
            }
        }
        /// <summary>
        /// Facility counterpart of AddFirstNameToEmailTab. It acts only when currentActiveField is
        /// FacilitySubjectFieldIsActive or FacilityEmailBodyIsActive.
        /// </summary>
        private void AddFirstNameToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.FirstName));
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as btnNoteFirstName_Click, but it inserts the token for
        /// notificationFields.LastName.
        /// </summary>
        private void btnNoteLastName_Click(object sender, RoutedEventArgs e)
        {
            switch (this.activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddLastNameToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddLastNameToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall  .Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.LastName));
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
            }
        }
        /// <summary>
        /// Puts the last-name token at the caret of the reminder subject or body. Any other value
        /// of currentActiveField makes no change.
        /// </summary>
        private void AddLastNameToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
            }
        }
        /// <summary>
        /// Puts the last-name token into the facility subject or body, following
        /// currentActiveField. Reminder-email or other values do nothing.
        /// </summary>
        private void AddLastNameToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.LastName));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.LastName));
                    break;
            }
        }

        /// <summary>
        /// Dispatches the pickup date-and-time token by tab. On the email and facility tabs it goes
        /// through the helpers that check currentActiveField.
        /// </summary>
        private void btnNotePickupDateTime_Click(object sender, RoutedEventArgs e)
        {

            switch (this.activeTemplateTab)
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
            }
        }
        /// <summary>
        /// Inserts the PickupDateTime token into the reminder subject or body, whichever
        /// currentActiveField marks. Any other value makes no change.
        /// </summary>
        private void AddPickupDateTimeToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
            }
        }
        /// <summary>
        /// Inserts the PickupDateTime token into the facility subject or body. A reminder-email or
        /// other field value makes no change.
        /// </summary>
        private void AddPickupDateTimeToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupDateTime));
                    break;
            }
        }


        /// <summary>
        /// Dispatches the date-only pickup token. It is a separate notificationFields value from
        /// PickupDateTime, so the two tokens are distinct.
        /// </summary>
        private void btnNotePickupDate_Click(object sender, RoutedEventArgs e)
        {
            switch (this.activeTemplateTab)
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
            }
        }
        /// <summary>
        /// Date-only pickup token for the reminder subject or body, following currentActiveField.
        /// </summary>
        private void AddPickupDateToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
            }
        }
        /// <summary>
        /// Date-only pickup token for the facility subject or body. Only the two facility field
        /// values act here.
        /// </summary>
        private void AddPickupDateToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupDate));
                    break;
            }
        }


        /// <summary>
        /// Dispatches the time-only pickup token by tab, in the same way as the date and date-time
        /// buttons.
        /// </summary>
        private void btnNotePickupTime_Click(object sender, RoutedEventArgs e)
        {

            switch (this.activeTemplateTab)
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
            }
        }
        /// <summary>
        /// Time-only pickup token for the reminder subject or body. Any other active field value
        /// leaves both boxes as they are.
        /// </summary>
        private void AddPickupTimeToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
            }
        }
        /// <summary>
        /// Time-only pickup token for the facility subject or body, chosen by currentActiveField.
        /// </summary>
        private void AddPickupTimeToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupTime));
                    break;
            }
        }


        /// <summary>
        /// Dispatches the pickup address token to the box of the active template tab.
        /// </summary>
        private void btnNotePickupAddress_Click(object sender, RoutedEventArgs e)
        {
            switch (this.activeTemplateTab)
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
            }
        }
        /// <summary>
        /// Pickup address token for the reminder subject or body. Nothing changes unless the
        /// subject or body value is active.
        /// </summary>
        private void AddPickupAddressToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
            }
        }
        /// <summary>
        /// Pickup address token for the facility subject or body, following currentActiveField.
        /// </summary>
        private void AddPickupAddressToFacilityTab()
        {
            switch (this.currentActiveField)
            {

                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.PickupAddress));
                    break;
            }
        }

        /// <summary>
        /// Dispatches the drop-off address token by tab. The email and facility tabs go through
        /// their own helpers, and the single-box tabs insert directly.
        /// </summary>
        private void btnNoteDropOffAddress_Click(object sender, RoutedEventArgs e)
        {

            switch (this.activeTemplateTab)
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

            }
        }
        /// <summary>
        /// Drop-off address token for the reminder subject or body. Any other currentActiveField
        /// value makes no change.
        /// </summary>
        private void AddDropoffAddressToEmailTab()
        {
            switch (this.currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
            }
        }



        #endregion
    }
}
