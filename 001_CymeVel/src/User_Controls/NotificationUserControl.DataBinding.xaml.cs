/*
 * Code-behind for a notification screen that resets filter controls, sends asynchronous report and
 * trip requests, and turns their results into grid rows and a customer preview. Each Bind method
 * takes a service client from the App, attaches a Completed handler, then calls the Async method
 * with the App's WCFToken and the user's SVClientId, so results arrive only through those
 * handlers. The trip path fills _allTrips for DataGridTrips. The live path builds one
 * NotificationLiveProcessView per customer in _LiveList and then chains a prior-day notification
 * request for the same day. Selecting a trip bolds all trips of that customer, collects them in
 * _selectedCustomerTrips and refreshes the preview panes. The wait cursor set before a request is
 * set back to the arrow in the matching handler.
 */
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SVModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl : UserControl
    {

        #region Private Methods

        /// <summary>
        /// Puts the live processing tab back to an unfiltered state: it clears the name and phone
        /// boxes and the funding source, and for each of the Email, Text, Voice and Sent filters it
        /// hides the clear button and unchecks both radios. The Optout and customer filter pairs
        /// are not touched here; their own clear handlers below reset them.
        /// </summary>
        private void resetAllFiltersLiveProcessingTab()
        {
            tbFirstName2.Text = string.Empty;
            tbLastName2.Text = string.Empty;
            tbHomePhone2.Text = string.Empty;
            // The stored id and the combo selection are both reset, so the filter value and what
            // the user sees stay in step.
            _fundingSourceId2 = default;
            cboFundingSourceLive.SelectedItem = null;
            this.buttonNullFundingSource2.Visibility = Visibility.Collapsed;

            // Each filter is a pair of radios, enabled or disabled; with neither checked the
            // filter is unset, which is the state restored here.
            this.buttonNullEmailFilter.Visibility = Visibility.Collapsed;
            if (radioFilterEmailEnabled.IsChecked.Value)
                radioFilterEmailEnabled.IsChecked = false;
            if (radioFilterEmailIsDisabled.IsChecked.Value)
                radioFilterEmailIsDisabled.IsChecked = false;

            this.buttonNullTextFilter.Visibility = Visibility.Collapsed;
            if (radioFilterTextEnabled.IsChecked.Value)
                radioFilterTextEnabled.IsChecked = false;
            if (radioFilterTextIsDisabled.IsChecked.Value)
                radioFilterTextIsDisabled.IsChecked = false;

            this.buttonNullVoiceFilter.Visibility = Visibility.Collapsed;
            if (radioFilterVoiceEnabled.IsChecked.Value)
                radioFilterVoiceEnabled.IsChecked = false;
            if (radioFilterVoiceIsDisabled.IsChecked.Value)
                radioFilterVoiceIsDisabled.IsChecked = false;

            this.buttonNullSentFilter.Visibility = Visibility.Collapsed;
            if (radioFilterSentEnabled.IsChecked.Value)
                radioFilterSentEnabled.IsChecked = false;
            if (radioFilterSentIsDisabled.IsChecked.Value)
                radioFilterSentIsDisabled.IsChecked = false;
        }

        /// <summary>
        /// Clears only the live tab's funding source filter: the stored id goes back to its
        /// default, the combo shows nothing and its clear button is hidden until a source is picked
        /// again.
        /// </summary>
        private void buttonNullFundingSourceLive_Click(object sender, RoutedEventArgs e)
        {
            _fundingSourceId2 = default;
            cboFundingSourceLive.SelectedItem = null;
            this.buttonNullFundingSource2.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each clear handler below follows the same pattern for one radio pair: hide its clear
        /// button, then uncheck whichever radio is checked so the filter returns to unset.
        /// </summary>
        private void buttonNullEmailFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullEmailFilter.Visibility = Visibility.Collapsed;
            if (radioFilterEmailEnabled.IsChecked.Value)
                radioFilterEmailEnabled.IsChecked = false;
            if (radioFilterEmailIsDisabled.IsChecked.Value)
                radioFilterEmailIsDisabled.IsChecked = false;
        }

        private void buttonNullTextFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullTextFilter.Visibility = Visibility.Collapsed;
            if (radioFilterTextEnabled.IsChecked.Value)
                radioFilterTextEnabled.IsChecked = false;
            if (radioFilterTextIsDisabled.IsChecked.Value)
                radioFilterTextIsDisabled.IsChecked = false;
        }

        private void buttonNullVoiceFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullVoiceFilter.Visibility = Visibility.Collapsed;
            if (radioFilterVoiceEnabled.IsChecked.Value)
                radioFilterVoiceEnabled.IsChecked = false;
            if (radioFilterVoiceIsDisabled.IsChecked.Value)
                radioFilterVoiceIsDisabled.IsChecked = false;
        }

        private void buttonNullSentFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullSentFilter.Visibility = Visibility.Collapsed;
            if (radioFilterSentEnabled.IsChecked.Value)
                radioFilterSentEnabled.IsChecked = false;
            if (radioFilterSentIsDisabled.IsChecked.Value)
                radioFilterSentIsDisabled.IsChecked = false;
        }

        /// <summary>
        /// Same reset for the opt-out pair.
        /// </summary>
        private void buttonNullOptoutFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullOptoutFilter.Visibility = Visibility.Collapsed;
            if (radioFilterOptoutEnabled.IsChecked.Value)
                radioFilterOptoutEnabled.IsChecked = false;
            if (radioFilterOptoutIsDisabled.IsChecked.Value)
                radioFilterOptoutIsDisabled.IsChecked = false;
        }

        /// <summary>
        /// The Cust handlers reset the customer filter pairs, which are separate controls from the
        /// pairs cleared by resetAllFiltersLiveProcessingTab.
        /// </summary>
        private void buttonNullCustEmailFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullCustEmailFilter.Visibility = Visibility.Collapsed;
            if (radioFilterCustEmailEnabled.IsChecked.Value)
                radioFilterCustEmailEnabled.IsChecked = false;
            if (radioFilterCustEmailIsDisabled.IsChecked.Value)
                radioFilterCustEmailIsDisabled.IsChecked = false;
        }

        private void buttonNullCustTextFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullCustTextFilter.Visibility = Visibility.Collapsed;
            if (radioFilterCustTextEnabled.IsChecked.Value)
                radioFilterCustTextEnabled.IsChecked = false;
            if (radioFilterCustTextIsDisabled.IsChecked.Value)
                radioFilterCustTextIsDisabled.IsChecked = false;
        }

        private void buttonNullCustVoiceFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullCustVoiceFilter.Visibility = Visibility.Collapsed;
            if (radioFilterCustVoiceEnabled.IsChecked.Value)
                radioFilterCustVoiceEnabled.IsChecked = false;
            if (radioFilterCustVoiceIsDisabled.IsChecked.Value)
                radioFilterCustVoiceIsDisabled.IsChecked = false;
        }

        private void buttonNullCustOptoutFilter_Click(object sender, RoutedEventArgs e)
        {
            this.buttonNullCustOptoutFilter.Visibility = Visibility.Collapsed;
            if (radioFilterCustOptoutEnabled.IsChecked.Value)
                radioFilterCustOptoutEnabled.IsChecked = false;
            if (radioFilterCustOptoutIsDisabled.IsChecked.Value)
                radioFilterCustOptoutIsDisabled.IsChecked = false;
        }

        /// <summary>
        /// The hover handlers change the cursor of the whole control, not just the button, so the
        /// leave handler must restore the arrow.
        /// </summary>
        private void buttonNullFundingSource_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void buttonNullFundingSource_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void buttonNullSpaceType_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void buttonNullSpaceType_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Results reach TwilioPhoneNumbersCompleted; nothing is bound here directly.
        /// </summary>
        private void BindTwilioPhoneNumbers()
        {
            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetAllTwilioNumbersCompleted += new EventHandler<GetAllTwilioNumbersCompletedEventArgs>(TwilioPhoneNumbersCompleted);
            proxy.GetAllTwilioNumbersAsync(((App)Application.Current).WCFToken,
                                              ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Requires both result date pickers to have a selection, since SelectedDate.Value is read
        /// without a check. Time of day is dropped: a pick at 3:15 PM becomes midnight of that day,
        /// so the range runs from midnight of the first day to midnight of the last.
        /// </summary>
        private void BindPriorDayNotify()
        {

            DateTime fromDate = new DateTime(dateFromPickForNotificatonResults.SelectedDate.Value.Year, dateFromPickForNotificatonResults.SelectedDate.Value.Month, dateFromPickForNotificatonResults.SelectedDate.Value.Day, 0, 0, 0);
            DateTime toDate = new DateTime(dateToPickForNotificatonResults.SelectedDate.Value.Year, dateToPickForNotificatonResults.SelectedDate.Value.Month, dateToPickForNotificatonResults.SelectedDate.Value.Day, 0, 0, 0);

            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetPriorDayNotificationsCompleted += new EventHandler<GetPriorDayNotificationsCompletedEventArgs>(PriorDayNotificationsCompleted);
            proxy.GetPriorDayNotificationsAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId,
                                             fromDate,
                                             toDate);
        }

        /// <summary>
        /// Asks for the client's SMS usage; the totals are handled in GetSmsUsageByClientCompleted.
        /// </summary>
        private void BindGetSmsUsageByClient()
        {
            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetSmsUsageByClientCompleted += new EventHandler<GetSmsUsageByClientCompletedEventArgs>(GetSmsUsageByClientCompleted);
            proxy.GetSmsUsageByClientAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Same request pattern, with per-number usage handled in
        /// GetSmsUsagePerPhoneNumberCompleted.
        /// </summary>
        private void BindSmsUsagePerPhoneNumber()
        {
            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetSmsUsagePerPhoneNumberCompleted += new EventHandler<GetSmsUsagePerPhoneNumberCompletedEventArgs>(GetSmsUsagePerPhoneNumberCompleted);
            proxy.GetSmsUsagePerPhoneNumberAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// The template combo is emptied before the request, so it shows nothing until
        /// NotificationTemplatesCompleted supplies the new list.
        /// </summary>
        private void BindNotificationTemplates()
        {
            cboSavedTemplates.ItemsSource = null;
            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetNotificationTemplatesCompleted += new EventHandler<GetNotificationTemplatesCompletedEventArgs>(NotificationTemplatesCompleted);
            proxy.GetNotificationTemplatesAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Requests the full notification log for the client, with no date range; results go to
        /// TSNotificationsLogCompleted.
        /// </summary>
        private void BindNotificationHistory()
        {
            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetAllTSNotificationLogCompleted += new EventHandler<GetAllTSNotificationLogCompletedEventArgs>(TSNotificationsLogCompleted);
            proxy.GetAllTSNotificationLogAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId);
        }

        /// <summary>
        /// Returns without a request when either history date is unset. The three-part DateTime
        /// constructor gives midnight, so both ends are whole days.
        /// </summary>
        private void BindNotificationHistoryByDate()
        {
            if (!datePickFromDateHistory.SelectedDate.HasValue || !datePickToDateHistory.SelectedDate.HasValue)
                return;

            var fromDate = new DateTime(datePickFromDateHistory.SelectedDate.Value.Year, datePickFromDateHistory.SelectedDate.Value.Month, datePickFromDateHistory.SelectedDate.Value.Day);
            var toDate = new DateTime(datePickToDateHistory.SelectedDate.Value.Year, datePickToDateHistory.SelectedDate.Value.Month, datePickToDateHistory.SelectedDate.Value.Day);

            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.GetDaysTSNotificationLogByDateCompleted += new EventHandler<GetDaysTSNotificationLogByDateCompletedEventArgs>(TSNotificationsLogByDateCompleted);


            proxy.GetDaysTSNotificationLogByDateAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId,
                                             fromDate,
                                              toDate
                                              );
        }

        /// <summary>
        /// Does nothing without a trip date. The same short date string is sent as both range ends,
        /// so one day's trips are requested.
        /// </summary>
        private void BindTrips()
        {
            if (!(datePickTrips.SelectedDate.HasValue))
                return;

            // The wait cursor stays until getTripsProxy_GetSchTripsAsSchDayCompleted sets it back.
            this.Cursor = Cursors.Wait;

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSchTripsAsSchDayCompleted += new EventHandler<GetSchTripsAsSchDayCompletedEventArgs>(getTripsProxy_GetSchTripsAsSchDayCompleted);

            proxy.GetSchTripsAsSchDayAsync(
                                      ((App)Application.Current).WCFToken,
                                      ((App)Application.Current).User.SVClientId,
                                      datePickTrips.SelectedDate.Value.ToShortDateString(),
                                    datePickTrips.SelectedDate.Value.ToShortDateString(),
                                    Guid.Empty,
                                    false);

        }

        /// <summary>
        /// Builds _allTrips from the returned customers and trips, then binds the grid to that list
        /// and restores the cursor.
        /// </summary>
        void getTripsProxy_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {
            GetTripsCompeted((e.Result).CustomerList, (e.Result).NSchTripList);
            DataGridTrips.ItemsSource = _allTrips;
            Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Rebuilds the saved schedule grid from the result. A null result leaves the grid as it
        /// was, but the cursor is still restored at the end.
        /// </summary>
        private void report_NotificationScheduleCompleted(object sender, GetNotificationSchedulesCompletedEventArgs e)
        {
            List<NotificationSchedule> schList = e.Result;
            if (e.Result != null)
            {
                _notificationScheduleList.Clear();
                // ItemsSource is cleared before the list is refilled and reassigned, since the
                // same list instance is rebound and the grid must read it again.
                dgNotificationSavedSchedule.ItemsSource = null;

                foreach (NotificationSchedule sch in schList)
                {
                    // Funding source id 0 is shown as "ALL" and -1 as "See List"; any other id
                    // must be a key in FundingSourceDict, or the indexer throws.
                    if (sch.FundingSourceId == 0)
                        sch.FundingSourceName = "ALL";
                    else if (sch.FundingSourceId == -1)
                        sch.FundingSourceName = "See List";
                    else
                        sch.FundingSourceName = ((App)Application.Current).FundingSourceDict[sch.FundingSourceId].Name;

                    // The template name comes from _savedNotifyTemplateList by prefix code, so
                    // that list must already be loaded; a schedule whose prefix matches no saved
                    // template gets the error text instead.
                    var templateName = _savedNotifyTemplateList.Where(x => x.PrefixCode == sch.TemplatePrefixCode).FirstOrDefault();

                    if (templateName != null)
                        sch.Template = templateName.Name;
                    else
                        sch.Template = "Error: Template Not Found";

                    _notificationScheduleList.Add(sch);
                }
                dgNotificationSavedSchedule.ItemsSource = _notificationScheduleList;
                this.isNotSchDataLoaded = false;
            }
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Live counterpart of BindTrips: one day's trips for the live date picker, with results
        /// going to a different handler that builds per-customer rows.
        /// </summary>
        private void BindTripsLiveProcessing()
        {
            if (!(datePickForLiveCustomers.SelectedDate.HasValue))
                return;

            this.Cursor = Cursors.Wait;

            Service1Client proxy = ((App)Application.Current).GetSVServiceClient();
            proxy.GetSchTripsAsSchDayCompleted += new EventHandler<GetSchTripsAsSchDayCompletedEventArgs>(getTripsLiveProxy_GetSchTripsAsSchDayCompleted);

            proxy.GetSchTripsAsSchDayAsync(
                                      ((App)Application.Current).WCFToken,
                                      ((App)Application.Current).User.SVClientId,
           datePickForLiveCustomers.SelectedDate.Value.ToShortDateString(),
                                    datePickForLiveCustomers.SelectedDate.Value.ToShortDateString(),
                                    Guid.Empty,
                                    false);
        }

        /// <summary>
        /// Passes the live result on; the rows are built, and the next request is sent, in
        /// GetTripsLiveCompeted.
        /// </summary>
        void getTripsLiveProxy_GetSchTripsAsSchDayCompleted(object sender, GetSchTripsAsSchDayCompletedEventArgs e)
        {
            GetTripsLiveCompeted((e.Result).CustomerList, (e.Result).NSchTripList);
        }
        /// <summary>
        /// Replaces _dictCustomer with a dictionary built from custList and rebuilds _allTrips as
        /// SchTrip objects that pair each trip with its customer.
        /// </summary>
        private void GetTripsCompeted(List<Customer> custList, List<NSchTrip> tripList)
        {
            ((App)Application.Current).BuildCustomerDictionary(custList, out _dictCustomer);

            _allTrips = new List<SchTrip>();

            foreach (NSchTrip trip in tripList)
            {
                // The customer id is read from the pickup event, or from the dropoff event when
                // there is no pickup; either way CustomerId must have a value.
                int cutomerId = (trip.PickupEvent == null) ? trip.DropoffEvent.CustomerId.Value : trip.PickupEvent.CustomerId.Value;
                // Trips whose customer is missing from the returned list are skipped, not added
                // without a customer.
                if (_dictCustomer.ContainsKey(cutomerId))
                {
                    SchTrip nTrip = new SchTrip(trip, _dictCustomer[cutomerId]);
                    _allTrips.Add(nTrip);
                }
            }
        }
        /// <summary>
        /// Builds one live row per customer for the selected day, sorts the rows by last name, then
        /// asks for prior-day notifications for that day. The dictionary is cleared and then
        /// replaced through the out argument, so only customers from this result are used.
        /// </summary>
        private void GetTripsLiveCompeted(List<Customer> custList, List<NSchTrip> tripList)
        {
            this._liveDictCustomer.Clear();
            this._LiveList.Clear();

            ((App)Application.Current).BuildCustomerDictionary(custList, out _liveDictCustomer);

            foreach (NSchTrip trip in tripList)
            {
                int cutomerId = (trip.PickupEvent == null) ? trip.DropoffEvent.CustomerId.Value : trip.PickupEvent.CustomerId.Value;

                if (_liveDictCustomer.ContainsKey(cutomerId))
                {
                    SchTrip nTrip = new SchTrip(trip, _liveDictCustomer[cutomerId]);
                    // Only the first trip found for a customer creates a row. If customer 17 has a
                    // morning and an afternoon trip, the row takes pickup time and notification
                    // status from the first trip in tripList, and the second trip is ignored.
                    var existingLiveView = _LiveList.Where(x => x.CustomerId == cutomerId).FirstOrDefault();
                    if (existingLiveView == null)
                    {
                        NotificationLiveProcessView liveview = new NotificationLiveProcessView();
                        liveview.LanguageCode = _liveDictCustomer[cutomerId].LanguageCode;
                        liveview.ClientCode = _liveDictCustomer[cutomerId].ClientCode;
                        liveview.CustomerId = cutomerId;
                        liveview.Email = _liveDictCustomer[cutomerId].Email;
                        liveview.EmailNotifyInactive = _liveDictCustomer[cutomerId].EmailNotifyInactive;
                        liveview.FirstName = _liveDictCustomer[cutomerId].FirstName;
                        // FundingSourceId must have a value and be a key in FundingSourceDict, or
                        // building the row throws.
                        liveview.FundingSourceId = _liveDictCustomer[cutomerId].FundingSourceId.Value;
                        liveview.FundingSourceName = ((App)Application.Current).FundingSourceDict[liveview.FundingSourceId].Name;
                        liveview.LastName = _liveDictCustomer[cutomerId].LastName;
                        liveview.MiddleName = _liveDictCustomer[cutomerId].MiddleName;
                        liveview.Mobile = _liveDictCustomer[cutomerId].MobilePhone;
                        liveview.NotificationStatus = trip.NotificationStatus;
                        liveview.OptOutNotification = _liveDictCustomer[cutomerId].OptOutNotification;
                        liveview.Phone = _liveDictCustomer[cutomerId].Phone;
                        // City, state, pickup phone and pickup time come from the pickup event,
                        // and stay empty when the trip has no pickup, like the customer lookup above.
                        liveview.City = trip.PickupEvent?.EventLocation.City;
                        liveview.State = trip.PickupEvent?.EventLocation.State;
                        liveview.PickupPhone = trip.PickupEvent?.Phone;
                        liveview.PickupTime = trip.PickupEvent?.ReqTime.Value.ToString("HH:mm");
                        // A Nullable with no value gives an empty string from ToString, so this
                        // test is true only when NoLaterThan is set; without it the appointment
                        // time is left empty.
                        if (!string.IsNullOrEmpty(trip.DropoffEvent.NoLaterThan.ToString()))
                        {
                            liveview.AppointmentTime = trip.DropoffEvent.NoLaterThan.Value.ToString("HH:mm");
                        }
                        else
                        {
                            liveview.AppointmentTime = string.Empty;
                        }
                        liveview.TextNotifyInactive = _liveDictCustomer[cutomerId].TextNotifyInactive;
                        liveview.VoiceNotifyInactive = _liveDictCustomer[cutomerId].VoiceNotifyInactive;

                        this._LiveList.Add(liveview);
                    }
                }
            }
            // OrderBy returns a new list, so _LiveList is replaced by a sorted copy, and rows with
            // equal last names keep their earlier order.
            this._LiveList = this._LiveList.OrderBy(o => o.LastName).ToList();
            // The day is truncated to midnight and sent as both from and to, so the prior-day
            // request covers only the selected live date.
            DateTime fromDate = new DateTime(datePickForLiveCustomers.SelectedDate.Value.Year, datePickForLiveCustomers.SelectedDate.Value.Month, datePickForLiveCustomers.SelectedDate.Value.Day, 0, 0, 0);

            ReportingServiceClient proxy = ((App)Application.Current).GetReportServiceClient();
            // The request goes out only after _LiveList is complete and sorted, and its answer is
            // handled by LivePriorDayNotificationsCompleted.
            proxy.GetPriorDayNotificationsCompleted += new EventHandler<GetPriorDayNotificationsCompletedEventArgs>(LivePriorDayNotificationsCompleted);
            proxy.GetPriorDayNotificationsAsync(((App)Application.Current).WCFToken,
                                             ((App)Application.Current).User.SVClientId,
                                             fromDate,
                                             fromDate);
        }

        #endregion Private Methods

        #region Private Events
        /// <summary>
        /// Sorts the trip grid with TripSorter in place of the built-in sort. The view is used
        /// directly if ItemsSource already is one; otherwise the default view of the bound
        /// List&lt;SchTrip&gt; is used.
        /// </summary>
        private void DataGridUnsch_Sorting(object sender, DataGridSortingEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            ListCollectionView lcv = (DataGridTrips.ItemsSource as ListCollectionView) ?? (ListCollectionView)CollectionViewSource.GetDefaultView((List<SchTrip>)DataGridTrips.ItemsSource);
            // Direction flips on each click: an unsorted or descending column sorts ascending, and
            // an ascending column sorts descending.
            ListSortDirection direction =
                 (e.Column.SortDirection != ListSortDirection.Ascending) ?
                 ListSortDirection.Ascending : ListSortDirection.Descending;

            TripSorter sorter = new TripSorter(e.Column.Header.ToString(), (direction == ListSortDirection.Ascending) ? true : false);
            e.Column.SortDirection = direction;
            // Marking the event handled stops the DataGrid from applying its own sort on top of
            // the custom one.
            e.Handled = true;
            lcv.CustomSort = sorter;


            // The sorted order is copied into a new list and bound again, so later sorts go
            // through the default-view branch; _allTrips itself keeps its order.
            DataGridTrips.ItemsSource = lcv.Cast<SchTrip>().ToList();
            DataGridTrips.Refresh();

            Cursor = Cursors.Arrow;
            // Set again after ItemsSource is replaced, so the column holds the direction that the
            // next click flips from.
            e.Column.SortDirection = direction;


        }
        /// <summary>
        /// Refreshes the customer panel and preview for the selected trip. The template prefix is
        /// "Default" unless a template is selected and the use-default box is unchecked: with
        /// template "ABC" selected and the box unchecked the prefix is "ABC", and with the box
        /// checked it is "Default".
        /// </summary>
        private void ProcessPreviewNotificationsForSelectedTrips()
        {

            SchTrip selectedTrip = (SchTrip)(DataGridTrips.SelectedItem);
            // Cleared first, so trips from an earlier selection are never carried into the new
            // preview.
            _selectedCustomerTrips.Clear();
            NotificationTemplate template = (NotificationTemplate)cboPreviewSavedTemplates.SelectedItem;
            string prefixCode = "Default";

            if (template != null)
            {
                prefixCode = (checkBoxPreviewUseDefaultTemplate.IsChecked == true) ? "Default" : template.PrefixCode;
            }


            if (selectedTrip != null)
            {
                Customer customer = selectedTrip.TripCustomer;

                borderCustInfo.Visibility = Visibility.Visible;
                borderBlank.Visibility = Visibility.Collapsed;

                // The summary joins street address, city, state and zip with commas, for example
                // "12 Main St, Springfield, IL, 62701".
                customer.AddressSummary = customer.Address + ", " + customer.City + ", " + customer.State + ", " + customer.Zip;

                // An Inactive flag set to true shows the delete style and "Disabled"; false shows
                // the green check and "Enabled". Opt-out works the other way: true shows the
                // delete style.
                buttonEmailEnabled.Style = (customer.EmailNotifyInactive) ?
                    (Style)((App)Application.Current).Resources["ButtonDeleteTrip"] : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];
                buttonTextEnabled.Style = (customer.TextNotifyInactive) ?
                    (Style)((App)Application.Current).Resources["ButtonDeleteTrip"] : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];
                buttonVoiceEnabled.Style = (customer.VoiceNotifyInactive) ?
                    (Style)((App)Application.Current).Resources["ButtonDeleteTrip"] : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];
                buttonOptOut.Style = (!(customer.OptOutNotification)) ?
                    (Style)((App)Application.Current).Resources["ButtonGreenCheck"] : (Style)((App)Application.Current).Resources["ButtonDeleteTrip"];

                textBlockEmailEnabled.Text = (customer.EmailNotifyInactive) ?
                    "Disabled" : "Enabled";
                textBlockTextEnabled.Text = (customer.TextNotifyInactive) ?
                    "Disabled" : "Enabled";
                textBlockVoiceEnabled.Text = (customer.VoiceNotifyInactive) ?
                    "Disabled" : "Enabled";

                textBlockOptOut.Text = (customer.OptOutNotification) ? "Opt Out of ALL Notifications" : "Notifications Enabled";
                gridCustInfo.DataContext = customer;
                gridCustInfo.DataContext = selectedTrip.TripCustomer;
                // Every trip of the selected customer is bolded and collected, so a customer with
                // three trips that day gives three entries in _selectedCustomerTrips; all other
                // trips go back to normal weight.
                foreach (SchTrip nTrip in _allTrips)
                {
                    if (selectedTrip.TripCustomer.CustomerId == nTrip.TripCustomer.CustomerId)
                        nTrip.FntWeight = "Bold";
                    else
                        nTrip.FntWeight = "Normal";

                    if (nTrip.FntWeight.Equals("Bold"))
                        _selectedCustomerTrips.Add(nTrip);
                }
                // The preview panes are built from the trips just collected and the chosen prefix.
                UpdatePreviewPanes(prefixCode);


            }
            else
            {
                // With no selection the panel is hidden, every trip returns to normal weight, and
                // the panes are updated with an empty _selectedCustomerTrips.
                borderCustInfo.Visibility = Visibility.Collapsed;
                borderBlank.Visibility = Visibility.Visible;

                foreach (SchTrip nTrip in _allTrips)
                {
                    nTrip.FntWeight = "Normal";
                }

                UpdatePreviewPanes(prefixCode);
            }
        }
        /// <summary>
        /// Any selection change, including one that leaves nothing selected, rebuilds the preview.
        /// </summary>
        private void DataGridUnsch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProcessPreviewNotificationsForSelectedTrips();
        }
        #endregion Private Events
    }
}
