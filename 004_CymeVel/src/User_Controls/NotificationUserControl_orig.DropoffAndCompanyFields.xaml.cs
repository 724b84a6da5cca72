/*
 * Inserts merge-field placeholders for drop-off date, time, date-time and address, company name,
 * address, phone and email, and the facility table into the notification template text box the
 * user is editing, and handles the customer list returned by the service. Each button handler
 * branches on activeTemplateTab: the voice, text and proximity tabs each have a single box that is
 * edited directly, while the email and facility tabs delegate to a helper that also branches on
 * currentActiveField to pick the subject or the body. Every insertion places the string from
 * FieldText at the box's SelectionStart, so the caret position and the two shared state fields
 * must be kept current for the placeholder to land in the right box. The customer callback narrows
 * the result by the user's funding sources, stores it in _allCustomerList, and either refreshes
 * the grid or chains a second service call that filters by trip date range.
 */
using CymeVel.Properties;
using CymeVel.SVServiceReference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.ServiceModel;
using SVModel;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl_orig : UserControl
    {
        #region Methods

        /// <summary>
        /// Puts the drop-off address placeholder into the facility tab's subject or body, whichever
        /// currentActiveField names. Any other value of currentActiveField, including the email-tab
        /// values, matches no case and leaves both boxes unchanged.
        /// </summary>
        private void AddDropoffAddressToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    // String.Insert adds text at the index and replaces nothing, so any selected
                    // text is kept and ends up after the placeholder. For example, Text "Hi there"
                    // with SelectionStart 3 and inserted text "X" gives "Hi Xthere".
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffAddress));
                    break;
            }
        }

        /// <summary>
        /// Click handler for the drop-off date-time button. The email and facility tabs each have
        /// two boxes and go through a helper that checks the active field. The other four tabs have
        /// one box each and insert directly. An activeTemplateTab value with no case here does
        /// nothing.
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
                    // SelectionStart is read before Text is replaced, so the placeholder goes
                    // where the caret was when the button was clicked.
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
            }
        }

        /// <summary>
        /// Inserts the drop-off date-time placeholder into the email subject or body. It only
        /// reacts to SubjectFieldIsActive or EmailBodyIsActive, so a stale facility value in
        /// currentActiveField makes the click a no-op on this tab.
        /// </summary>
        private void AddDropoffDateTimeToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab counterpart of AddDropoffDateTimeToEmailTab. It matches only the two
        /// Facility* values of currentActiveField and writes to the facility subject or body.
        /// </summary>
        private void AddDropoffDateTimeToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as the date-time button, but the placeholder is for the drop-off date
        /// alone. The tab cases and the target boxes mirror the date-time handler one for one.
        /// </summary>
        private void btnNoteDropOffDate_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddDropoffDateToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddDropoffDateToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    // Voice and proximity-voice templates have one box each, so no active-field
                    // check is needed before inserting.
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the drop-off date placeholder. Subject and body are the only
        /// targets, chosen by currentActiveField.
        /// </summary>
        private void AddDropoffDateToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the drop-off date placeholder. The facility subject or body is
        /// chosen by the Facility* values of currentActiveField, and anything else inserts nothing.
        /// </summary>
        private void AddDropoffDateToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                    break;
            }
        }

        /// <summary>
        /// Dispatches the drop-off time placeholder by active tab. It follows the same pattern as
        /// the date and date-time buttons, so a new tab has to be added to every one of these
        /// switches to receive placeholders.
        /// </summary>
        private void btnNoteDropOffTime_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddDropoffTimeToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddDropoffTimeToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the drop-off time placeholder. It writes into the subject or body
        /// at that box's own SelectionStart.
        /// </summary>
        private void AddDropoffTimeToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the drop-off time placeholder. Values of currentActiveField
        /// other than the two facility fields leave the text unchanged.
        /// </summary>
        private void AddDropoffTimeToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                    break;
            }
        }

        /// <summary>
        /// Company name button. It routes by activeTemplateTab in the same way as the drop-off
        /// buttons, using notificationFields.CompanyName.
        /// </summary>
        private void btnNoteCompanyName_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddCompanyNameToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddCompanyNameToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    // Each box keeps its own SelectionStart, so the position used is the caret of
                    // the box being written, not of whichever box has focus.
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the company name placeholder. It relies on currentActiveField
        /// having been set to the email subject or body value.
        /// </summary>
        private void AddCompanyNameToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the company name placeholder. Only the facility subject and body
        /// are possible targets.
        /// </summary>
        private void AddCompanyNameToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyName));
                    break;
            }
        }

        /// <summary>
        /// Company address button, routed by tab like the others. This is a separate field from the
        /// drop-off address, which has its own facility helper above.
        /// </summary>
        private void btnNoteCompanyAddress_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddCompanyAddressToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddCompanyAddressToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the company address placeholder. A currentActiveField value outside
        /// the two email cases falls through the switch without inserting.
        /// </summary>
        private void AddCompanyAddressToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the company address placeholder. It is chosen by the Facility*
        /// values of currentActiveField.
        /// </summary>
        private void AddCompanyAddressToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                    break;
            }
        }

        /// <summary>
        /// Company phone button. The same six-way tab dispatch applies, and unmatched tabs are
        /// ignored.
        /// </summary>
        private void btnNoteCompanyPhone_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddCompanyPhoneToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddCompanyPhoneToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the company phone placeholder. The subject or the body is selected
        /// by currentActiveField.
        /// </summary>
        private void AddCompanyPhoneToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the company phone placeholder. It writes to the facility subject
        /// or body at that box's SelectionStart.
        /// </summary>
        private void AddCompanyPhoneToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                    break;
            }
        }

        /// <summary>
        /// Company email button. The email and facility tabs resolve their target through the
        /// helpers below, and the other tabs write to their single box.
        /// </summary>
        private void btnNoteCompanyEmail_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    AddCompanyEmailToEmailTab();
                    break;
                case setupNotificationTab.FacilityTab:
                    AddCompanyEmailToFacilityTab();
                    break;
                case setupNotificationTab.VoiceTab:
                    txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
                case setupNotificationTab.TextTab:
                    txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
                case setupNotificationTab.ProximityVoiceTab:
                    txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
                case setupNotificationTab.ProximityTextTab:
                    txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
            }
        }

        /// <summary>
        /// Email-tab helper for the company email placeholder. It only acts when the subject or
        /// body value is active.
        /// </summary>
        private void AddCompanyEmailToEmailTab()
        {
            switch (currentActiveField)
            {
                case activeField.SubjectFieldIsActive:
                    txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
                case activeField.EmailBodyIsActive:
                    txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
            }
        }

        /// <summary>
        /// Facility-tab helper for the company email placeholder. Both facility boxes are possible
        /// targets, chosen by currentActiveField.
        /// </summary>
        private void AddCompanyEmailToFacilityTab()
        {
            switch (currentActiveField)
            {
                case activeField.FacilitySubjectFieldIsActive:
                    txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
                case activeField.FacilityEmailBodyIsActive:
                    txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                    break;
            }
        }

        /// <summary>
        /// Unlike the other buttons, this one has exactly one valid target. Both conditions must
        /// hold, so clicking it on any other tab or while the facility subject is active does
        /// nothing.
        /// </summary>
        private void btnFacilityTable_Click(object sender, RoutedEventArgs e)
        {
            if (activeTemplateTab == setupNotificationTab.FacilityTab && currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.FacilityTable));
            }
        }

        /// <summary>
        /// Completion callback for the asynchronous GetCustomersWithHint2 call. It rebuilds
        /// _allCustomerList from e.Result, then either refreshes the grid or starts a second
        /// asynchronous request whose own callback continues the work.
        /// </summary>
        private void client_GetCustomersWithHint2Completed(object sender, GetCustomersWithHint2CompletedEventArgs e)
        {
            // On a service error the cursor is set back to the arrow and the method returns.
            // _allCustomerList keeps its previous contents and the grid is not refreshed.
            if (e.Error != null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            // Funding-source filtering applies only to non-admin users with a non-null, non-empty
            // FundingSourceIds list. Admins, and users with no ids, get the full result.
            if (!App.Current.IsAdmin && App.Current.User.FundingSourceIds != null && App.Current.User.FundingSourceIds.Count > 0)
            {
                // A new collection is built rather than editing the existing one, so the previous
                // list is replaced as a whole.
                _allCustomerList = new ObservableCollection<SVModel.Customer>();
                // Customers with a null FundingSourceId are dropped, and the null check must come
                // first because the cast to int would throw on null. For example, with user ids
                // {3, 5} and customers whose ids are 3, null and 7, only the customer with id 3 is
                // kept.
                foreach (SVModel.Customer item in e.Result.Where(x => x.FundingSourceId != null && App.Current.User.FundingSourceIds.Contains((int)x.FundingSourceId)))
                {
                    _allCustomerList.Add(item);
                }
            }
            else
            {
                // Assigns e.Result itself, so the list is the service result object with no copy
                // or filtering.
                _allCustomerList = e.Result;

            }
            // GetValueOrDefault treats the checkbox's null (indeterminate) state as unchecked, so
            // date filtering runs only when the box is explicitly true.
            if (chkFilterByTripDateRange.IsChecked.GetValueOrDefault())
            {
                // The handler is subscribed before the async call is started, so the completion
                // event cannot be raised without a listener.
                var client = App.Current.GetSVServiceClient();
                client.GetIdsForCustomersWithTripsInDateRangeCompleted += Client_GetIdsForCustomersWithTripsInDateRangeCompleted;
                // The date range goes to the service as short date strings in the current
                // culture's format, built from fromDate and toDate. The customer list is passed as
                // an ObservableCollection built from _allCustomerList.
                client.GetIdsForCustomersWithTripsInDateRangeAsync(App.Current.WCFToken, App.Current.User.SVClientId, fromDate.ToShortDateString(), toDate.ToShortDateString(), _allCustomerList.ToObservableCollection(), true);
            }
            else
            {
                // Without date filtering the grid is refreshed straight from _allCustomerList as
                // built above.
                RefreshCustomersDataGrid();
            }
        }

    }



    #endregion Methods
}
