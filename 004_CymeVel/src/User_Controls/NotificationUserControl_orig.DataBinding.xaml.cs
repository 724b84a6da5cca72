/*
 * Handlers and service-binding helpers for a notification control. Button clicks clear filters,
 * selections and template or schedule forms, and date changes request trips. Each Bind method gets
 * a client from the App, subscribes a Completed handler and starts an async call. The handler
 * later fills a shared field (_savedNotifyTemplateList, _LiveList, _tsNotificationLogList,
 * _notificationScheduleList or _allTrips), binds it to a grid or combo box and usually puts the
 * cursor back to an arrow. The schedule handler looks up template names in
 * _savedNotifyTemplateList, so the templates should be loaded before schedules arrive, or
 * schedules show "Error: Template Not Found".
 */
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl_orig : UserControl
    {
        /// <summary>
        /// Loads notification history either unfiltered or by date range. The wait cursor is set
        /// before any request starts and is reset by the completion handler.
        /// </summary>
        private void btnSearchHistory_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // "Show all" wins over any dates entered, so the date pickers are not read at all when
            // it is checked.
            if (checkBoxShowAllHistory.IsChecked.GetValueOrDefault())
            {
                BindNotificationHistory();
                return;
            }
            // Both pickers must have a date. If only one is set, control falls through to the
            // message below.
            if (datePickFromDateHistory.SelectedDate.HasValue)
            {
                if (datePickToDateHistory.SelectedDate.HasValue)
                {       
                    BindNotificationHistoryByDate();
                    return;
                }
            }
            MessageBox.Show("Enter from date and to date or use show all checked");
        }

        /// <summary>
        /// Sends the customers selected in the live grid for processing on the date chosen in
        /// datePickForLiveCustomers. The user picks a template and a channel and must confirm
        /// first. The button is disabled at the start, and each early return enables it again.
        /// </summary>
        private void buttonProcessNotification_Click(object sender, RoutedEventArgs e)
        {
            string templatePrefixCode = "Default";
            buttonProcessNotification.IsEnabled = false;

            if (dgLiveCustomers.SelectedItems == null || dgLiveCustomers.SelectedItems.Count == 0)
            {
                MessageBox.Show("No Customers are selected.");
                buttonProcessNotification.IsEnabled = true;
                return;
            }

            // IsChecked is a nullable bool, so .Value throws if the checkbox is ever
            // indeterminate.
            if (checkBoxUseDefaultTemplate.IsChecked.Value)
            {
                templatePrefixCode = "Default";
            } else
            {
                // A null selection (for example after buttonNullSelectedLiveTemplate_Click) falls
                // back to the "Default" prefix below.
                NotificationTemplate nt = (NotificationTemplate)cboLiveProcessingSavedTemplates.SelectedItem;
                if (nt != null)
                {
                    if (nt.PrefixCode.Equals("Den-US"))
                    {
                        templatePrefixCode = nt.PrefixCode;
                    } else
                    {
                        templatePrefixCode = nt.PrefixCode;
                    }
                }
                else
                {
                    templatePrefixCode = "Default";
                }
            }

            // Email is the default channel, used when none of the four radio buttons is checked.
            processNotifications process = processNotifications.Email;

            if (radioNotificationProcessEmail.IsChecked.GetValueOrDefault())
            {
                process = processNotifications.Email;
            } else
            if (radioNotificatioProcessText.IsChecked.GetValueOrDefault())
            {
                process = processNotifications.SMS;
            } else
            if (radioNotificatioProcessVoice.IsChecked.GetValueOrDefault())
            {
                process = processNotifications.Voice;
            } else
            if (radioNotificatioProcessAll.IsChecked.GetValueOrDefault())
            {
                process = processNotifications.All;
            }

            // Collects the display names for the confirmation text and the ids for the service
            // call, in the grid's selection order.
            List<int> customerIds = new List<int>();
            List<string> customerFlatList = new List<string>();
            string plist = "Process " + process.ToString() + " notifications.";

            foreach (NotificationLiveProcessView nlp in dgLiveCustomers.SelectedItems)
            {
                customerFlatList.Add(nlp.NameSummary);
                customerIds.Add(nlp.CustomerId);
            }



            // The names are listed only for small selections, sorted alphabetically. For example,
            // 3 selected customers on the Email channel give "Process Email notifications."
            // followed by the separator line and the three sorted names, with the title "Confirm
            // Operation (3)". With 25 or more, only the first sentence is shown.
            if (customerFlatList.Count < 25)
            {
                plist += "\n\n---------------- SELECTED CUSTOMERS ----------------\n";
                customerFlatList = customerFlatList.OrderBy(o => o).ToList();
                foreach (string s in customerFlatList)
                {
                    plist = plist + s + "\n";
                }

            }

            if (customerIds.Count > 0)
            {
                // Cancel aborts the whole request, and the button is enabled again.
                if (MessageBox.Show(plist, "Confirm Operation (" + customerIds.Count + ")",
                        MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    buttonProcessNotification.IsEnabled = true;
                    return;

                }
            }
            // The request carries the token, the client id, the live date (.Value throws if no
            // date is picked) and the ids as an observable collection. It also passes the channel
            // name from the enum's ToString, a requester (the user's email, or NameSummary when
            // the email is null or empty) and the template prefix.
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.ProcessNextDayNotificationsByCustomersCompleted += new EventHandler<ReportService.ProcessNextDayNotificationsByCustomersCompletedEventArgs>(report_ProcessNotificationsByCustomerCompleted);
            report.ProcessNextDayNotificationsByCustomersAsync(((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId, datePickForLiveCustomers.SelectedDate.Value,
                CollectionUtils.ToObservableCollection<int>(customerIds), process.ToString(),
                string.IsNullOrEmpty(((App)Application.Current).User.Email) ? ((App)Application.Current).User.NameSummary : ((App)Application.Current).User.Email,
                templatePrefixCode);
            this.Cursor = Cursors.Wait;

            buttonProcessNotification.IsEnabled = true;
        }

        /// <summary>
        /// Re-queries the trips grid whenever its date changes. BindTrips returns early when the
        /// date was cleared.
        /// </summary>
        private void datePickTrips_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            BindTrips();
        }

        /// <summary>
        /// The wait cursor is set here before BindTripsLiveProcessing, which also sets it, and is
        /// returned to an arrow only when that request path completes.
        /// </summary>
        private void datePickForLiveCustomers_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            BindTripsLiveProcessing();
        }

        private void datePickForFacilityEmailCustomers_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Clears the funding-source filter in both the backing field and the combo box, and hides
        /// the clear button itself.
        /// </summary>
        private void buttonNullFundingSource_Click(object sender, RoutedEventArgs e)
        {
            _fundingSourceId = null;
            cboFundingSource.SelectedItem = null;
            buttonNullFundingSource.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Unlike the filter version above, this clears only the schedule combo box; no backing
        /// field is reset here.
        /// </summary>
        private void buttonNullSchFundingSource_Click(object sender, RoutedEventArgs e)
        {
            buttonNullSchFundingSource.Visibility = Visibility.Hidden;
            cboSchFundingSource.SelectedItem = null;
        }

        private void buttonNullSelectedLiveTemplate_Click(object sender, RoutedEventArgs e)
        {
            cboLiveProcessingSavedTemplates.SelectedItem = null;
            buttonNullSelectedLiveTemplate.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Returns the schedule form to its blank state. It drops the grid selection and
        /// _selectedSavedSchedule, empties every input and re-checks Daily as the default
        /// recurrence.
        /// </summary>
        private void buttonNullSelectedScheduledNotification_Click(object sender, RoutedEventArgs e)
        {
            dgNotificationSavedSchedule.SelectedItem = null;
            buttonNullSelectedScheduledNotification.Visibility = Visibility.Hidden;
            buttonNullSchFundingSource.Visibility = Visibility.Hidden;
            _selectedSavedSchedule = null;
            cboScheduleNotificationTemplate.SelectedItem = null;
            dateSchedStartDate.Value = null;
            ckbxSchExpire.IsChecked = false;
            dateSchedExpireDate.Value = null;
            cboSchFundingSource.SelectedItem = null;
            chkScheduleEmail.IsChecked = false;
            chkScheduleText.IsChecked = false;
            chkScheduleVoice.IsChecked = false;
            txtSchNumDays.Text = string.Empty;
            checkBoxSchDaily.IsChecked = true;
        }

        private void buttonNullSelectedPreviewTemplate_Click(object sender, RoutedEventArgs e)
        {
            cboPreviewSavedTemplates.SelectedItem = null;
            buttonNullSelectedPreviewTemplate.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Drops the template being edited: the three selection fields, the name and description
        /// boxes, the type and language combos, and the buttons tied to a selection. It then swaps
        /// the setup tabs for the blank placeholder area.
        /// </summary>
        private void buttonNullSelectedTemplate_Click(object sender, RoutedEventArgs e)
        {
            _selectedTemplate = null;
            _selectedTemplateType = null;
            _templateLanguageSelected = null;
            cboSavedTemplates.SelectedItem = null;
            buttonNullSelectedTemplate.Visibility = Visibility.Hidden;
            clearSelectedTemplate.Visibility = Visibility.Hidden;
            deleteSelectedTemplate.Visibility = Visibility.Hidden;
            buttonDeleteSelectedTemplate.Visibility = Visibility.Hidden;
            txtTemplateName.Text = string.Empty;
            txtTemplateDescription.Text = string.Empty;
            cboTemplateType.SelectedItem = null;
            cboTemplateLanguage.SelectedItem = null;
            tcNotificationSetup.Visibility = Visibility.Hidden;
            borderBlankSetupArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Deletes the selected template on the server after confirmation.
        /// completedDeletingNotificationTemplate handles the reply. _selectedTemplate must be set,
        /// or the PrefixCode read throws.
        /// </summary>
        private void buttonDeleteSelectedTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the selected template along with any scheduled notifications that use this template will also be deleted?", "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                buttonProcessNotification.IsEnabled = true;
                return;

            }
            Cursor = Cursors.Wait;
            // The template with prefix "Den-US" is refused on the client side. In that case no
            // service call is made and the cursor is reset right away, because no handler will
            // run.
            if (!_selectedTemplate.PrefixCode.Equals("Den-US"))
            {
                ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
                report.DeleteNotificationTemplateCompleted += new EventHandler<ReportService.DeleteNotificationTemplateCompletedEventArgs>(completedDeletingNotificationTemplate);
                report.DeleteNotificationTemplateAsync(((App)Application.Current).WCFToken,
                ((App)Application.Current).User.SVClientId, _selectedTemplate.PrefixCode);
            } else 
            {
                MessageBox.Show("Unable to delete the default template");
                Cursor = Cursors.Arrow;
            }
        }

        private void buttonNullSpaceType_Click(object sender, RoutedEventArgs e)
        {
            _spaceTypeId = null;
            cboSpaceType.SelectedItem = null;
            buttonNullSpaceType.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets every live-processing filter: the name and phone text boxes, the funding source,
        /// and the Email, Text, Voice and Sent radio pairs with their clear buttons.
        /// </summary>
        private void resetAllFiltersLiveProcessingTab()
        {
            tbFirstName2.Text = string.Empty;
            tbLastName2.Text = string.Empty;
            tbHomePhone2.Text = string.Empty;
            _fundingSourceId2 = null;
            cboFundingSourceLive.SelectedItem = null;
            buttonNullFundingSource2.Visibility = Visibility.Hidden;
            buttonNullEmailFilter.Visibility = Visibility.Hidden;
            // Each filter is a pair of radio buttons (enabled or disabled). Unchecking both leaves
            // the filter unset. Clicking a checked RadioButton does not uncheck it, so the reset
            // has to be done in code.
            if (radioFilterEmailEnabled.IsChecked.Value)
            {
                radioFilterEmailEnabled.IsChecked = false;
            }
            if (radioFilterEmailIsDisabled.IsChecked.Value)
            {
                radioFilterEmailIsDisabled.IsChecked = false;
            }
            buttonNullTextFilter.Visibility = Visibility.Hidden;
            if (radioFilterTextEnabled.IsChecked.Value)
            {
                radioFilterTextEnabled.IsChecked = false;
            }
            if (radioFilterTextIsDisabled.IsChecked.Value)
            {
                radioFilterTextIsDisabled.IsChecked = false;
            }
            buttonNullVoiceFilter.Visibility = Visibility.Hidden;
            if (radioFilterVoiceEnabled.IsChecked.Value)
            {
                radioFilterVoiceEnabled.IsChecked = false;
            }
            if (radioFilterVoiceIsDisabled.IsChecked.Value)
            {
                radioFilterVoiceIsDisabled.IsChecked = false;
            }
            buttonNullSentFilter.Visibility = Visibility.Hidden;
            if (radioFilterSentEnabled.IsChecked.Value)
            {
                radioFilterSentEnabled.IsChecked = false;
            }
            if (radioFilterSentIsDisabled.IsChecked.Value)
            {
                radioFilterSentIsDisabled.IsChecked = false;
            }
        }



        /// <summary>
        /// Clears the live tab's funding-source filter: the field, the combo and the clear button.
        /// </summary>
        private void buttonNullFundingSourceLive_Click(object sender, RoutedEventArgs e)
        {
            _fundingSourceId2 = null;
            cboFundingSourceLive.SelectedItem = null;
            buttonNullFundingSource2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// This handler and the matching ones below clear one Enabled/IsDisabled radio pair each
        /// and hide their own button. IsChecked.Value throws if a radio is ever left indeterminate.
        /// </summary>
        private void buttonNullEmailFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullEmailFilter.Visibility = Visibility.Hidden;
            if (radioFilterEmailEnabled.IsChecked.Value)
            {
                radioFilterEmailEnabled.IsChecked = false;
            }
            if (radioFilterEmailIsDisabled.IsChecked.Value)
            {
                radioFilterEmailIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullTextFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullTextFilter.Visibility = Visibility.Hidden;
            if (radioFilterTextEnabled.IsChecked.Value)
            {
                radioFilterTextEnabled.IsChecked = false;
            }
            if (radioFilterTextIsDisabled.IsChecked.Value)
            {
                radioFilterTextIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullVoiceFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullVoiceFilter.Visibility = Visibility.Hidden;
            if (radioFilterVoiceEnabled.IsChecked.Value)
            {
                radioFilterVoiceEnabled.IsChecked = false;
            }
            if (radioFilterVoiceIsDisabled.IsChecked.Value)
            {
                radioFilterVoiceIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullSentFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullSentFilter.Visibility = Visibility.Hidden;
            if (radioFilterSentEnabled.IsChecked.Value)
            {
                radioFilterSentEnabled.IsChecked = false;
            }
            if (radioFilterSentIsDisabled.IsChecked.Value)
            {
                radioFilterSentIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullOptoutFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullOptoutFilter.Visibility = Visibility.Hidden;
            if (radioFilterOptoutEnabled.IsChecked.Value)
            {
                radioFilterOptoutEnabled.IsChecked = false;
            }
            if (radioFilterOptoutIsDisabled.IsChecked.Value)
            {
                radioFilterOptoutIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullCustEmailFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullCustEmailFilter.Visibility = Visibility.Hidden;
            if (radioFilterCustEmailEnabled.IsChecked.Value)
            {
                radioFilterCustEmailEnabled.IsChecked = false;
            }
            if (radioFilterCustEmailIsDisabled.IsChecked.Value)
            {
                radioFilterCustEmailIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullCustTextFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullCustTextFilter.Visibility = Visibility.Hidden;
            if (radioFilterCustTextEnabled.IsChecked.Value)
            {
                radioFilterCustTextEnabled.IsChecked = false;
            }
            if (radioFilterCustTextIsDisabled.IsChecked.Value)
            {
                radioFilterCustTextIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullCustVoiceFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullCustVoiceFilter.Visibility = Visibility.Hidden;
            if (radioFilterCustVoiceEnabled.IsChecked.Value)
            {
                radioFilterCustVoiceEnabled.IsChecked = false;
            }
            if (radioFilterCustVoiceIsDisabled.IsChecked.Value)
            {
                radioFilterCustVoiceIsDisabled.IsChecked = false;
            }
        }

        private void buttonNullCustOptoutFilter_Click(object sender, RoutedEventArgs e)
        {
            buttonNullCustOptoutFilter.Visibility = Visibility.Hidden;
            if (radioFilterCustOptoutEnabled.IsChecked.Value)
            {
                radioFilterCustOptoutEnabled.IsChecked = false;
            }
            if (radioFilterCustOptoutIsDisabled.IsChecked.Value)
            {
                radioFilterCustOptoutIsDisabled.IsChecked = false;
            }
        }

        /// <summary>
        /// These enter and leave handlers show a hand cursor over the clear buttons and an arrow
        /// after leaving them. This overwrites any wait cursor a pending request has set.
        /// </summary>
        private void buttonNullFundingSource_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonNullFundingSource_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void buttonNullSpaceType_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void buttonNullSpaceType_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }


        /// <summary>
        /// Requests the client's Twilio numbers. TwilioPhoneNumbersCompleted receives the result.
        /// </summary>
        private void BindTwilioPhoneNumbers()
        {
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetAllTwilioNumbersCompleted += new EventHandler<ReportService.GetAllTwilioNumbersCompletedEventArgs>(TwilioPhoneNumbersCompleted);
            report.GetAllTwilioNumbersAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Requests notifications sent between the two result-date pickers, with both dates
        /// truncated to midnight. For example, a pick of 3:15 PM on a date becomes 00:00:00 of that
        /// same date. .Value throws if either picker is empty.
        /// </summary>
        private void BindPriorDayNotify()
        {
            DateTime fDate = new DateTime(dateFromPickForNotificatonResults.SelectedDate.Value.Year,
                dateFromPickForNotificatonResults.SelectedDate.Value.Month, dateFromPickForNotificatonResults.SelectedDate.Value.Day,
                0, 0, 0);
            DateTime tDate = new DateTime(dateToPickForNotificatonResults.SelectedDate.Value.Year,
                dateToPickForNotificatonResults.SelectedDate.Value.Month, dateToPickForNotificatonResults.SelectedDate.Value.Day,
                0, 0, 0);
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetPriorDayNotificationsCompleted += new EventHandler<ReportService.GetPriorDayNotificationsCompletedEventArgs>(PriorDayNotificationsCompleted);
            report.GetPriorDayNotificationsAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId, fDate, tDate);
        }

        /// <summary>
        /// Requests the client's SMS usage totals. GetSmsUsageByClientCompleted handles the reply.
        /// </summary>
        private void BindGetSmsUsageByClient()
        {
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetSmsUsageByClientCompleted += new EventHandler<ReportService.GetSmsUsageByClientCompletedEventArgs>(GetSmsUsageByClientCompleted);
            report.GetSmsUsageByClientAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Requests SMS usage broken down by phone number. GetSmsUsagePerPhoneNumberCompleted
        /// handles the reply.
        /// </summary>
        private void BindSmsUsagePerPhoneNumber()
        {
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetSmsUsagePerPhoneNumberCompleted += new EventHandler<ReportService.GetSmsUsagePerPhoneNumberCompletedEventArgs>(GetSmsUsagePerPhoneNumberCompleted);
            report.GetSmsUsagePerPhoneNumberAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Reloads the saved templates. The main combo is unbound first, so it shows nothing until
        /// NotificationTemplatesCompleted rebinds it.
        /// </summary>
        private void BindNotificationTemplates()
        {
            cboSavedTemplates.ItemsSource = null;

            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetNotificationTemplatesCompleted += new EventHandler<ReportService.GetNotificationTemplatesCompletedEventArgs>(NotificationTemplatesCompleted);
            report.GetNotificationTemplatesAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Requests the full notification log for the client. TSNotificationsLogCompleted replaces
        /// the grid's contents.
        /// </summary>
        private void BindNotificationHistory()
        {
            ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetAllTSNotificationLogCompleted += new EventHandler<ReportService.GetAllTSNotificationLogCompletedEventArgs>(TSNotificationsLogCompleted);
            report.GetAllTSNotificationLogAsync(((App)Application.Current).WCFToken,
                 ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Repeats the date checks from btnSearchHistory_Click, so a direct call with a missing
        /// date does nothing instead of throwing.
        /// </summary>
        private void BindNotificationHistoryByDate()
        {
            if (datePickFromDateHistory.SelectedDate.HasValue)
            {
                if (datePickToDateHistory.SelectedDate.HasValue)
                {
                    // The DateTime(year, month, day) constructor drops the time of day, so each
                    // bound starts at midnight.
                    DateTime fromDate = new DateTime(datePickFromDateHistory.SelectedDate.Value.Year,
                        datePickFromDateHistory.SelectedDate.Value.Month, datePickFromDateHistory.SelectedDate.Value.Day);
                    DateTime toDate = new DateTime(datePickToDateHistory.SelectedDate.Value.Year,
                        datePickToDateHistory.SelectedDate.Value.Month, datePickToDateHistory.SelectedDate.Value.Day);

                    ReportService.ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
                    report.GetDaysTSNotificationLogByDateCompleted += new EventHandler<ReportService.GetDaysTSNotificationLogByDateCompletedEventArgs>(TSNotificationsLogByDateCompleted);
                    report.GetDaysTSNotificationLogByDateAsync(((App)Application.Current).WCFToken,
                         ((App)Application.Current).User.SVClientId, fromDate, toDate);
                }
            }
        }

        /// <summary>
        /// Requests scheduled trips for one day, passing the same date as both range ends in
        /// short-date string form. The completion handler binds the result to DataGridTrips.
        /// </summary>
        private void BindTrips()
        {
            if (!datePickTrips.SelectedDate.HasValue)
            {
                return;
            }
            this.Cursor = Cursors.Wait;
            var proxy = ((App)Application.Current).GetSVServiceClient(); ;
            proxy.GetSchTripsAsSchDayCompleted += new EventHandler<SVServiceReference.GetSchTripsAsSchDayCompletedEventArgs>(getTripsProxy_GetSchTripsAsSchDayCompleted);
            proxy.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                   datePickTrips.SelectedDate.Value.ToShortDateString(), datePickTrips.SelectedDate.Value.ToShortDateString(),
                    System.Guid.Empty, false);



        }

        /// <summary>
        /// Same request as BindTrips, but keyed to the live-processing date picker and answered by
        /// getTripsLiveProxy_GetSchTripsAsSchDayCompleted.
        /// </summary>
        private void BindTripsLiveProcessing()
        {
            if (!datePickForLiveCustomers.SelectedDate.HasValue)
            {
                return;
            }
            this.Cursor = Cursors.Wait;
            var proxy = ((App)Application.Current).GetSVServiceClient(); ;
            proxy.GetSchTripsAsSchDayCompleted += new EventHandler<SVServiceReference.GetSchTripsAsSchDayCompletedEventArgs>(getTripsLiveProxy_GetSchTripsAsSchDayCompleted);
            proxy.GetSchTripsAsSchDayAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                   datePickForLiveCustomers.SelectedDate.Value.ToShortDateString(), datePickForLiveCustomers.SelectedDate.Value.ToShortDateString(),
                    System.Guid.Empty, false);
        }

        /// <summary>
        /// Rebuilds _allTrips from the reply, then binds it. The order matters, because
        /// GetTripsCompeted assigns a new list that the grid must receive.
        /// </summary>
        void getTripsProxy_GetSchTripsAsSchDayCompleted(object sender, SVServiceReference.GetSchTripsAsSchDayCompletedEventArgs e)
        {
            GetTripsCompeted(e.Result.CustomerList, e.Result.NSchTripList);
            DataGridTrips.ItemsSource = _allTrips;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Binds saved schedules after filling in two display fields on each: the funding-source
        /// name and the template name. When Result is null, the existing list and grid are left as
        /// they are.
        /// </summary>
        private void report_NotificationScheduleCompleted(object sender, ReportService.GetNotificationSchedulesCompletedEventArgs e)
        {
            var result = e.Result;
            if (result != null)
            {
                _notificationScheduleList.Clear();

                dgNotificationSavedSchedule.ItemsSource = null;
                foreach (NotificationSchedule sch in result)
                {
                    // FundingSourceId 0 is shown as "ALL" and -1 as "See List". Any other id is
                    // looked up in the App dictionary, and an id missing from it throws
                    // KeyNotFoundException.
                    if (sch.FundingSourceId == 0)
                    {
                        sch.FundingSourceName = "ALL";
                    } else if (sch.FundingSourceId == -1)
                    {
                        sch.FundingSourceName = "See List";
                    } else
                    {
                        sch.FundingSourceName = ((App)Application.Current).FundingSourceDict[sch.FundingSourceId].Name;
                    }

                    // The template name is resolved from the already-loaded template list by
                    // PrefixCode. An empty list marks every schedule as not found.
                    NotificationTemplate nt = _savedNotifyTemplateList.Where(x => x.PrefixCode == sch.TemplatePrefixCode).FirstOrDefault();
                    if (nt != null)
                    {
                        sch.Template = nt.Name;
                    } else
                    {
                        sch.Template = "Error: Template Not Found";
                    }
                    _notificationScheduleList.Add(sch);
                }
                
                // The grid is unbound before the loop and rebound after it, so it shows the
                // refilled list instead of its previous contents.
                dgNotificationSavedSchedule.ItemsSource = _notificationScheduleList;
                isNotSchDataLoaded = false;
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Passes the live-processing trip reply on to GetTripsLiveCompeted.
        /// </summary>
        private void getTripsLiveProxy_GetSchTripsAsSchDayCompleted(object sender, SVServiceReference.GetSchTripsAsSchDayCompletedEventArgs e)
        {
            GetTripsLiveCompeted(e.Result.CustomerList, e.Result.NSchTripList);
        }

        /// <summary>
        /// Replaces _dictCustomer and _allTrips on each call. Each trip is keyed by its pickup
        /// customer, or by its dropoff customer when there is no pickup event. Trips whose customer
        /// is not in the returned customer list are skipped.
        /// </summary>
        private void GetTripsCompeted(List<Customer> custList, List<NSchTrip> tripList)
        {
            ((App)Application.Current).BuildCustomerDictionary(custList, out _dictCustomer);
            _allTrips = new List<Model.SchTrip>();

            foreach (var t in tripList)
            {
                // CustomerId is nullable, so .Value throws if the chosen event has no customer id.
                // A trip with neither event throws on DropoffEvent.
                int custId = t.PickupEvent == null ? t.DropoffEvent.CustomerId.Value : t.PickupEvent.CustomerId.Value;
                if (_dictCustomer.ContainsKey(custId))
                {
                    var trip = new Model.SchTrip(t, _dictCustomer[custId]);
                    _allTrips.Add(trip);
                }
            }
        }

        /// <summary>
        /// Adds counts of notifications already sent to the customers in _LiveList, then binds the
        /// grid and shows either it or an empty-state message.
        /// </summary>
        void LivePriorDayNotificationsCompleted(object sender, CymeVel.ReportService.GetPriorDayNotificationsCompletedEventArgs e)

        {
            if (e.Result != null)
            {
                foreach (var priorDayNotify in e.Result)
                {
                    // Each log row is matched to a customer by a linear search. Rows for customers
                    // not in the list are ignored.
                    var customer = _LiveList.Where(x => x.CustomerId == priorDayNotify.CustomerId).FirstOrDefault();
                    if (customer != null)
                    {
                        // Only the exact types "Email", "SMS" and "Voice" are counted. Counts are
                        // incremented onto whatever values the items already hold, not reset
                        // first.
                        if (priorDayNotify.NotificationType.Equals("Email"))
                        {
                            customer.MessageEmailCount++;
                        }
                        else if (priorDayNotify.NotificationType.Equals("SMS"))
                        {
                            customer.MessageTextCount++;
                        }
                        else if (priorDayNotify.NotificationType.Equals("Voice"))
                        {
                            customer.MessageVoiceCount++;
                        }
                    }
                }
            }
            dgLiveCustomers.ItemsSource = _LiveList;
            // An empty list hides the grid and shows a message border instead. Otherwise the
            // header is prefixed with the customer count, for example "12 Customers With Trips For
            // ".
            if (_LiveList.Count == 0)
            {
                borderLiveCustomers.Visibility = Visibility.Visible;
                lblLiveCustomers.Text = "There are no customer trips available for the selected date.";
                dgLiveCustomers.Visibility = Visibility.Hidden;
                lPCustomerGridHeader.Text = "Customers With Trips For " ;
            }
            else
            {
                borderLiveCustomers.Visibility = Visibility.Hidden;
                dgLiveCustomers.Visibility = Visibility.Visible;
                lPCustomerGridHeader.Text =  _LiveList.Count + " Customers With Trips For ";
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Refills the shared template list and rebinds it to all five template combos, keeping
        /// each combo's current selection where possible. The list is cleared before the try, so a
        /// null Result leaves it empty.
        /// </summary>
        void NotificationTemplatesCompleted(object sender, CymeVel.ReportService.GetNotificationTemplatesCompletedEventArgs e)
        {
            _savedNotifyTemplateList.Clear();
            try
            {
                if (e.Result != null)
                {
                    foreach (SVModel.NotificationTemplate template in e.Result)
                    {
                        _savedNotifyTemplateList.Add(template);
                    }
                    // _displayedTemplatePrefix is a one-shot request to select a particular
                    // template after reloading. It is consumed and then set back to null.
                    if (!string.IsNullOrEmpty(_displayedTemplatePrefix))
                    {
                        cboSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                        // Single() throws if no template, or more than one, has the prefix. The
                        // empty catch below swallows that, so the remaining combos are not rebound
                        // on that pass.
                        var template = cboSavedTemplates.ItemsSource.Cast<SVModel.NotificationTemplate>().Where(x => x.PrefixCode == _displayedTemplatePrefix).Single();
                        if (template != null)
                        {
                            cboSavedTemplates.SelectedItem = template;
                            _selectedTemplate = template;
                        }
                        _displayedTemplatePrefix = null;
                    }
                    else
                    {
                        cboSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                    }
                    // Each combo's selection is read before its ItemsSource is replaced. It is
                    // then found again by PrefixCode among the new items, because the reloaded
                    // templates are different objects.
                    var liveTemplateSelected = (NotificationTemplate)cboLiveProcessingSavedTemplates.SelectedItem;
                    if (liveTemplateSelected != null)
                    {

                        cboLiveProcessingSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                        var template = cboLiveProcessingSavedTemplates.ItemsSource.Cast<SVModel.NotificationTemplate>().Where(x => x.PrefixCode == liveTemplateSelected.PrefixCode).Single();
                        cboLiveProcessingSavedTemplates.SelectedItem = template;
                    }
                    else
                    {
                        cboLiveProcessingSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                    }

                    var schTemplateSelected = (NotificationTemplate)cboScheduleNotificationTemplate.SelectedItem;
                    if (schTemplateSelected != null)
                    {

                        cboScheduleNotificationTemplate.ItemsSource = _savedNotifyTemplateList;
                        var template = cboScheduleNotificationTemplate.ItemsSource.Cast<SVModel.NotificationTemplate>().Where(x => x.PrefixCode == schTemplateSelected.PrefixCode).Single();
                        cboScheduleNotificationTemplate.SelectedItem = template;
                    }
                    else
                    {
                        cboScheduleNotificationTemplate.ItemsSource = _savedNotifyTemplateList;
                    }

                    var previewTemplateSelected = (NotificationTemplate)cboPreviewSavedTemplates.SelectedItem;
                    if (previewTemplateSelected != null)
                    {

                        cboPreviewSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                        var template = cboPreviewSavedTemplates.ItemsSource.Cast<SVModel.NotificationTemplate>().Where(x => x.PrefixCode == previewTemplateSelected.PrefixCode).Single();
                        cboPreviewSavedTemplates.SelectedItem = template;
                    }
                    else
                    {
                        cboPreviewSavedTemplates.ItemsSource = _savedNotifyTemplateList;
                    }

                    var facilityTemplateSelected = (NotificationTemplate)cboFacilitySavedTemplates.SelectedItem;
                    if (facilityTemplateSelected != null)
                    {
                        cboFacilitySavedTemplates.ItemsSource = _savedNotifyTemplateList;
                        var template = cboFacilitySavedTemplates.ItemsSource.Cast<SVModel.NotificationTemplate>().Where(x => x.PrefixCode == facilityTemplateSelected.PrefixCode).Single();
                        cboFacilitySavedTemplates.SelectedItem = template;
                    }
                    else
                    {
                        cboFacilitySavedTemplates.ItemsSource = _savedNotifyTemplateList;
                    }
                }
            }
            catch
            {
            }
            // The cursor is reset even when processing failed inside the try.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Replaces the log grid's contents with the rows for the date range. Because the list is
        /// cleared and the grid unbound before the null check, a null Result leaves the grid empty.
        /// </summary>
        void TSNotificationsLogByDateCompleted(object sender, CymeVel.ReportService.GetDaysTSNotificationLogByDateCompletedEventArgs e)
        {
            _tsNotificationLogList.Clear();
            dgNotificationLog.ItemsSource = null;
            if (e.Result != null)
            {
                foreach (var tsNotificationLog in e.Result)
                {
                    _tsNotificationLogList.Add(tsNotificationLog);
                }
                dgNotificationLog.ItemsSource = _tsNotificationLogList;
            }
            this.Cursor = Cursors.Arrow;

        }

        /// <summary>
        /// Same refill as the date-range handler, but for the full log.
        /// </summary>
        void TSNotificationsLogCompleted(object sender, CymeVel.ReportService.GetAllTSNotificationLogCompletedEventArgs e)
        {
            _tsNotificationLogList.Clear();
            dgNotificationLog.ItemsSource = null;
            if (e.Result != null)
            {
                foreach (var tsNotificationLog in e.Result)
                {
                    _tsNotificationLogList.Add(tsNotificationLog);
                }
                dgNotificationLog.ItemsSource = _tsNotificationLogList;
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Passes true to ChangeNotifcationStatus, which does all of the work.
        /// </summary>
        private void buttonDisableNotification_Click(object sender, RoutedEventArgs e)
        {
            ChangeNotifcationStatus(true);
        }
    }
}
