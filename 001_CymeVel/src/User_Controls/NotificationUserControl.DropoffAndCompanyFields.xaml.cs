/*
 * Inserts placeholder tokens for drop-off date, drop-off time, company name, address, phone and
 * email, plus a facility table token, into notification template text boxes at the caret position.
 * Each button handler picks the target box from activeTemplateTab; on the email and facility tabs
 * it also uses currentActiveField to choose between subject and body, and inserts nothing if
 * neither matches. The rest of the file handles asynchronous customer loading: the first
 * completion handler filters by the user's funding sources, may start a second call that narrows
 * the list to customers with trips in a date range, and then refreshes the grid. _allCustomerList
 * is the state passed along that chain, so the date-range handler only sees what the first handler
 * left there.
 */
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxyPlot;
using RestSharp;
using SchAlgoLib;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using static CymeVel.Classes.mapSearchHandlers;
using static CymeVel.Maps.clsGMap;
using static CymeVel.Classes.clsUtility;
using System.Windows.Threading;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for NotificationUserControl.xaml
    /// </summary>
    public partial class NotificationUserControl : UserControl
    {
        /// <summary>
        /// Records which of the four email-style text boxes last became active, so that token
        /// buttons on the email and facility tabs know whether to write into the subject or the
        /// body; the voice and text tabs have only one box each and never consult it.
        /// </summary>
        private enum activeField { SubjectFieldIsActive, EmailBodyIsActive, FacilitySubjectFieldIsActive, FacilityEmailBodyIsActive }

        /// <summary>
        /// Inserts the combined drop-off date-time token into the email tab's subject or body,
        /// depending on currentActiveField; if the active field belongs to the facility tab,
        /// nothing changes.
        /// </summary>
        private void AddDropoffDateTimeToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                // The token is spliced in at SelectionStart, so text after the caret moves right;
                // e.g. subject "Pickup on " with the caret at 10 becomes "Pickup on " followed by
                // the token.
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDateTime));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));

            }
        }

        /// <summary>
        /// Facility-tab counterpart of AddDropoffDateTimeToEmailTab, which writes the same token
        /// into the facility subject or body, and only when a facility field is the active one.
        /// </summary>
        private void AddDropoffDateTimeToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDateTime));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffDateTime));
            }
        }
        /// <summary>
        /// Dispatches the drop-off date token to the text box of the current template tab; any tab
        /// value not listed in the switch falls through and leaves every box unchanged.
        /// </summary>
        private void btnNoteDropOffDate_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        // The email tab has two boxes, so the helper decides between subject and
                        // body using currentActiveField.
                        AddDropoffDateToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddDropoffDateToFacilityTab();
                        break;
                    }
                // Voice and text tabs hold a single message box each, so the token goes straight
                // in at the caret with no active-field check.
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffDate));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffDate));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffDate));
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the drop-off date token into the email subject or body; when currentActiveField
        /// is a facility value, neither branch matches and the call is a no-op.
        /// </summary>
        private void AddDropoffDateToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDate));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffDate));

            }
        }

        /// <summary>
        /// Writes the drop-off date token into the facility subject or body, guarded by the
        /// facility-specific activeField values so an email-tab selection cannot leak into the
        /// facility template.
        /// </summary>
        private void AddDropoffDateToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffDate));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffDate));
            }
        }

        /// <summary>
        /// Same tab dispatch as the drop-off date button, but inserts the drop-off time token.
        /// </summary>
        private void btnNoteDropOffTime_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        AddDropoffTimeToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddDropoffTimeToFacilityTab();
                        break;
                    }
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.DropoffTime));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.DropoffTime));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.DropoffTime));
                        break;
                    }
            }
        }

        /// <summary>
        /// Inserts the drop-off time token into whichever email field, subject or body, is recorded
        /// as active.
        /// </summary>
        private void AddDropoffTimeToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.DropoffTime));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.DropoffTime));
            }
        }

        /// <summary>
        /// Inserts the drop-off time token into the facility subject or body based on the recorded
        /// active field.
        /// </summary>
        private void AddDropoffTimeToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.DropoffTime));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.DropoffTime));
            }
        }

        /// <summary>
        /// Tab dispatch for the company name token, following the same pattern as the drop-off
        /// buttons: helpers for the two email-style tabs, direct insertion for the four voice and
        /// text tabs.
        /// </summary>
        private void btnNoteCompanyName_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        AddCompanyNameToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddCompanyNameToFacilityTab();
                        break;
                    }
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyName));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyName));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyName));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyName));
                        break;
                    }
            }
        }

        /// <summary>
        /// Puts the company name token at the caret of the email subject or body; nothing happens
        /// if no email field is marked active.
        /// </summary>
        private void AddCompanyNameToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyName));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyName));

            }
        }

        /// <summary>
        /// Puts the company name token at the caret of the facility subject or body when a facility
        /// field is active.
        /// </summary>
        private void AddCompanyNameToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyName));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyName));
            }
        }

        /// <summary>
        /// Tab dispatch for the company address token; an unmatched tab inserts nothing.
        /// </summary>
        private void btnNoteCompanyAddress_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        AddCompanyAddressToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddCompanyAddressToFacilityTab();
                        break;
                    }
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyAddress));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyAddress));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
                        break;
                    }
            }
        }

        /// <summary>
        /// Inserts the company address token into the active email field, subject or body.
        /// </summary>
        private void AddCompanyAddressToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyAddress));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyAddress));

            }
        }

        /// <summary>
        /// Inserts the company address token into the active facility field, subject or body.
        /// </summary>
        private void AddCompanyAddressToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyAddress));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyAddress));
            }
        }

        /// <summary>
        /// Tab dispatch for the company phone token, using the same six-way switch as the other
        /// field buttons.
        /// </summary>
        private void btnNoteCompanyPhone_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        AddCompanyPhoneToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddCompanyPhoneToFacilityTab();
                        break;
                    }
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyPhone));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyPhone));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
                        break;
                    }
            }
        }

        /// <summary>
        /// Inserts the company phone token into the active email field.
        /// </summary>
        private void AddCompanyPhoneToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyPhone));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyPhone));

            }
        }

        /// <summary>
        /// Inserts the company phone token into the active facility field.
        /// </summary>
        private void AddCompanyPhoneToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyPhone));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyPhone));
            }
        }

        /// <summary>
        /// Tab dispatch for the company email token, which can also be placed in voice and text
        /// message templates.
        /// </summary>
        private void btnNoteCompanyEmail_Click(object sender, RoutedEventArgs e)
        {
            switch (activeTemplateTab)
            {
                case setupNotificationTab.EmailTab:
                    {
                        AddCompanyEmailToEmailTab();
                        break;
                    }
                case setupNotificationTab.FacilityTab:
                    {
                        AddCompanyEmailToFacilityTab();
                        break;
                    }
                case setupNotificationTab.VoiceTab:
                    {
                        txtNotePhoneCall.Text = txtNotePhoneCall.Text.Insert(txtNotePhoneCall.SelectionStart, FieldText(notificationFields.CompanyEmail));
                        break;
                    }
                case setupNotificationTab.TextTab:
                    {
                        txtNoteTextMsgBody.Text = txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                        break;
                    }
                case setupNotificationTab.ProximityVoiceTab:
                    {
                        txtNoteProximityPhoneCall.Text = txtNoteProximityPhoneCall.Text.Insert(txtNoteProximityPhoneCall.SelectionStart, FieldText(notificationFields.CompanyEmail));
                        break;
                    }
                case setupNotificationTab.ProximityTextTab:
                    {
                        txtNoteProximityTextMsgBody.Text = txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
                        break;
                    }
            }
        }

        /// <summary>
        /// Inserts the company email token into the email subject or body, whichever is recorded as
        /// active.
        /// </summary>
        private void AddCompanyEmailToEmailTab()
        {
            if (currentActiveField == activeField.SubjectFieldIsActive)
            {
                txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart, FieldText(notificationFields.CompanyEmail));
            }
            else if (currentActiveField == activeField.EmailBodyIsActive)
            {
                txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart, FieldText(notificationFields.CompanyEmail));

            }
        }

        /// <summary>
        /// Inserts the company email token into the facility subject or body, whichever is recorded
        /// as active.
        /// </summary>
        private void AddCompanyEmailToFacilityTab()
        {
            if (currentActiveField == activeField.FacilitySubjectFieldIsActive)
            {
                txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart, FieldText(notificationFields.CompanyEmail));
            }
            else if (currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.CompanyEmail));
            }
        }

        /// <summary>
        /// Unlike the other field buttons, the facility table token is accepted only in one place:
        /// the facility email body. Both conditions must hold, so clicking it on any other tab, or
        /// while the facility subject is active, does nothing.
        /// </summary>
        private void btnFacilityTable_Click(object sender, RoutedEventArgs e)
        {
            if (activeTemplateTab == setupNotificationTab.FacilityTab && currentActiveField == activeField.FacilityEmailBodyIsActive)
            {
                txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart, FieldText(notificationFields.FacilityTable));
            }
        }

        /// <summary>
        /// Completion handler for the customer load. It builds _allCustomerList and then either
        /// refreshes the grid directly or chains a date-range call whose handler does the refresh.
        /// </summary>
        private void client_GetCustomersWithHint2Completed(object sender, CymeVel.SVServiceReference.GetCustomersWithHint2CompletedEventArgs e)
        {
            // On a service error the cursor is reset and the method returns early, so
            // _allCustomerList keeps its previous contents and the grid is not refreshed.
            if (e.Error != null)
            {
                this.Cursor = Cursors.Arrow;
                return;
            }

            // If a company has multiple FundingSources, drivers and administrators should only be able to see/manage customers from their assigned funding source(s).
            if (!((App)Application.Current).IsAdmin && ((App)Application.Current).User.FundingSourceIds != null && ((App)Application.Current).User.FundingSourceIds.Count > 0)
            {
                // A fresh collection is built so that only matching customers are kept; e.Result
                // itself is left unmodified in this branch.
                _allCustomerList = new System.Collections.ObjectModel.ObservableCollection<Customer>();

                // Customers whose FundingSourceId is null are always dropped here. E.g. with user
                // FundingSourceIds {3} and customers whose sources are 3, 5 and null, only the
                // customer with source 3 is added.
                foreach (Customer cst in (from x in e.Result where x.FundingSourceId.HasValue && ((App)Application.Current).User.FundingSourceIds.Contains(x.FundingSourceId.Value) select x))
                {
                    _allCustomerList.Add(cst);
                }
            }
            else
            {
                // Admins, and users with a null or empty FundingSourceIds, get the full result
                // collection unfiltered.
                _allCustomerList = e.Result;
            }

            // IsChecked is a nullable bool, so the comparison with true treats both unchecked and
            // indeterminate as "no date filter".
            if (chkFilterByTripDateRange.IsChecked == true)
            {
                // A new service client is requested here and the completion handler is attached
                // before the async call starts, so the result is routed to
                // Client_GetIdsForCustomersWithTripsInDateRangeCompleted.
                CymeVel.SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();

                client.GetIdsForCustomersWithTripsInDateRangeCompleted += Client_GetIdsForCustomersWithTripsInDateRangeCompleted;

                // The range bounds are sent as strings from ToShortDateString, which formats them
                // using the current culture's short date pattern; the current, already
                // funding-filtered, list is passed along.
                client.GetIdsForCustomersWithTripsInDateRangeAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                    fromDate.ToShortDateString(),
                    toDate.ToShortDateString(),
                    _allCustomerList.ToObservableCollection(),
                    true);

                // Returning here defers RefreshCustomersDataGrid, and with it the cursor reset, to
                // the date-range completion handler.
                return;
            }
            RefreshCustomersDataGrid();
        }

        /// <summary>
        /// Narrows _allCustomerList to the customers whose ids the service returned as having trips
        /// in the chosen range.
        /// </summary>
        private void Client_GetIdsForCustomersWithTripsInDateRangeCompleted(object sender, CymeVel.SVServiceReference.GetIdsForCustomersWithTripsInDateRangeCompletedEventArgs e)
        {

            // On error the filter is skipped but the grid is still refreshed below, so the user
            // sees the funding-filtered list without the date restriction.
            if (e.Error == null)
            {

                List<int> customers = e.Result.ToList();

                // Order follows _allCustomerList rather than the returned ids; e.g. ids [9, 4]
                // against customers with ids 4, 7 and 9 keep 4 then 9. Any id with no matching
                // customer is simply ignored.
                IEnumerable<Customer> customersWithTrips = from b in _allCustomerList where customers.Any(a => a == b.CustomerId) select b;
                _allCustomerList = customersWithTrips.ToObservableCollection();
            }
            // Runs whether or not the call failed, so every path that reaches this handler ends
            // with the grid and cursor updated.
            RefreshCustomersDataGrid();
        }
        /// <summary>
        /// Binds _allCustomerList to the grid, updates the count label and switches between the
        /// grid and the blank-state message; it must run after _allCustomerList has been assigned
        /// by one of the completion handlers.
        /// </summary>
        private void RefreshCustomersDataGrid()
        {

            customerCountLabel.Text = "Total Customers: " + _allCustomerList.Count.ToString();
            dgCustomers.ItemsSource = _allCustomerList;

            // An empty list hides the grid and the notification panel and shows the "no customers"
            // border instead; a non-empty list reverses all three visibilities.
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
            // Subscribes c_PropertyChanged on each customer currently in the list, so changes to
            // any bound customer row reach that handler.
            foreach (Customer c in _allCustomerList)
            {
                c.PropertyChanged += c_PropertyChanged;
            }
            // Restores the normal cursor as the last step of both the single-call and the chained
            // date-range paths.
            this.Cursor = Cursors.Arrow;
        }

        private void c_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void updateCustomerProxy_UpdateCustomerCompleted(object sender, CymeVel.SVServiceReference.UpdateCustomerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Typing in the email subject box marks it as the active field, so the next token button
        /// on the email tab inserts into the subject instead of the body.
        /// </summary>
        private void notificationSubject_OnTextChanged(Object sender, RoutedEventArgs e)
        {
            currentActiveField = activeField.SubjectFieldIsActive;
        }
    }
}
