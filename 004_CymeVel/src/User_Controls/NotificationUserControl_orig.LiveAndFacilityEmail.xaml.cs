/*
 * Handles part of a notification screen: it builds per-customer rows for live notifications from a
 * day's trips, sorts and previews the trip grid, loads a saved schedule into its editor, switches
 * notification channels for the selected customers, shows phone numbers with their SMS usage, and
 * sends facility emails. Most actions start an async call on the client from
 * GetReportServiceClient, set the wait cursor, and leave the matching Completed handler to restore
 * the cursor and fill a grid. Two counter fields tie several pending calls together.
 * notificationUpdateCounter tracks the batched customer updates, and allThreeAreCompleted waits
 * for both SMS usage lists before the phone numbers are bound.
 */
using CymeVel.Model;
using CymeVel.ReportService;
using CymeVel.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SVClientModel = SVModel;
namespace CymeVel.User_Controls
{
    public partial class NotificationUserControl_orig : UserControl
    {
        /// <summary>
        /// Makes one NotificationLiveProcessView per customer with trips, taking the customer
        /// fields from _liveDictCustomer and the trip fields from that customer's first trip in
        /// tripList. It then asks the service for prior-day notifications on the date picked in
        /// datePickForLiveCustomers. The dictionary is rebuilt from custList on every call, so a
        /// customer missing from custList gets no row even if it has trips.
        /// </summary>
        private void GetTripsLiveCompeted(List<SVModel.Customer> custList, List<SVModel.NSchTrip> tripList)
        {
            _liveDictCustomer.Clear();
            _LiveList.Clear();
            ((App)Application.Current).BuildCustomerDictionary(custList, out _liveDictCustomer);
            foreach (SVModel.NSchTrip trip in tripList)
            {
                try
                {
                    // Takes the customer from the pickup event, or from the drop-off event when
                    // there is no pickup. If an event or its CustomerId is null, this throws and
                    // the empty catch skips the trip.
                    int custId = trip.PickupEvent != null ? trip.PickupEvent.CustomerId.Value : trip.DropoffEvent.CustomerId.Value;
                    if (_liveDictCustomer.ContainsKey(custId))
                    {
                        SchTrip schTrip = new SchTrip(trip, _liveDictCustomer[custId]);
                        // Only the first trip seen for a customer makes a row. Later trips for
                        // that customer are ignored, so the status, city, state and times shown
                        // all come from that first trip.
                        if (_LiveList.Where(x => x.CustomerId == custId).FirstOrDefault() == null)
                        {
                            SVModel.NotificationLiveProcessView newLivePrice = new SVModel.NotificationLiveProcessView();
                            // Only an empty code falls back to defaultNotificationLanguage. A null
                            // LanguageCode is not equal to string.Empty, so it is copied through
                            // as null.
                            newLivePrice.LanguageCode = _liveDictCustomer[custId].LanguageCode != string.Empty ? _liveDictCustomer[custId].LanguageCode : defaultNotificationLanguage;
                            newLivePrice.ClientCode = _liveDictCustomer[custId].ClientCode;
                            newLivePrice.CustomerId = custId;
                            newLivePrice.Email = _liveDictCustomer[custId].Email;
                            newLivePrice.EmailNotifyInactive = _liveDictCustomer[custId].EmailNotifyInactive;
                            newLivePrice.FirstName = _liveDictCustomer[custId].FirstName;
                            // A null FundingSourceId throws on .Value, and an id missing from
                            // FundingSourceDict throws on the lookup. Either way the catch skips
                            // the trip and the customer gets no row from it.
                            newLivePrice.FundingSourceId = _liveDictCustomer[custId].FundingSourceId.Value;
                            newLivePrice.FundingSourceName = ((App)Application.Current).FundingSourceDict[newLivePrice.FundingSourceId].Name;
                            newLivePrice.LastName = _liveDictCustomer[custId].LastName;
                            newLivePrice.MiddleName = _liveDictCustomer[custId].MiddleName;
                            newLivePrice.Mobile = _liveDictCustomer[custId].MobilePhone;
                            newLivePrice.NotificationStatus = trip.NotificationStatus;
                            newLivePrice.OptOutNotification = _liveDictCustomer[custId].OptOutNotification;
                            newLivePrice.Phone = _liveDictCustomer[custId].Phone;
                            // With no pickup event, the null-conditional operators leave City,
                            // State, PickupPhone and PickupTime null. A drop-off-only trip still
                            // gets a row this way.
                            newLivePrice.City = trip.PickupEvent?.EventLocation.City;
                            newLivePrice.State = trip.PickupEvent?.EventLocation.State;
                            newLivePrice.PickupPhone = trip.PickupEvent?.Phone;
                            // "HH:mm" is a 24-hour clock, so a request time of 2:05 PM is stored
                            // as "14:05".
                            newLivePrice.PickupTime = trip.PickupEvent?.ReqTime.Value.ToString("HH:mm");

                            // A null Nullable<DateTime> turns into an empty string through
                            // ToString, so this test is the same as checking NoLaterThan.HasValue.
                            // A trip with no DropoffEvent throws here and is skipped by the catch.
                            if (!string.IsNullOrEmpty(trip.DropoffEvent.NoLaterThan.ToString()))
                            {
                                newLivePrice.AppointmentTime = trip.DropoffEvent.NoLaterThan.Value.ToString("HH:mm");
                            }
                            else
                            {
                                newLivePrice.AppointmentTime = string.Empty;
                            }

                            newLivePrice.TextNotifyInactive = _liveDictCustomer[custId].TextNotifyInactive;
                            newLivePrice.VoiceNotifyInactive = _liveDictCustomer[custId].VoiceNotifyInactive;
                            _LiveList.Add(newLivePrice);
                        }
                    }
                }
                catch
                {
                }
            }
            // Rows are ordered by last name only after all trips are grouped. LINQ OrderBy is
            // stable, so customers with the same last name keep the order of their first trip.
            _LiveList = _LiveList.OrderBy(o => o.LastName).ToList();
            // Midnight of the picked date is used as both bounds of the prior-day query. This
            // throws if the picker has no date.
            DateTime dt_end_temp = new DateTime(datePickForLiveCustomers.SelectedDate.Value.Year, datePickForLiveCustomers.SelectedDate.Value.Month, datePickForLiveCustomers.SelectedDate.Value.Day, 0, 0, 0);
            ReportingServiceClient reportProxy = ((App)Application.Current).GetReportServiceClient();
            // The result comes back in LivePriorDayNotificationsCompleted. The handler is attached
            // on each call, before the async request starts.
            reportProxy.GetPriorDayNotificationsCompleted += new EventHandler<GetPriorDayNotificationsCompletedEventArgs>(LivePriorDayNotificationsCompleted);
            reportProxy.GetPriorDayNotificationsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, dt_end_temp, dt_end_temp);
        }

        /// <summary>
        /// Replaces the grid's built-in column sort with TripSorter. The grid's items are then
        /// replaced by a plain list in the sorted order.
        /// </summary>
        private void DataGridUnsch_Sorting(object sender, DataGridSortingEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            ListCollectionView view;
            // After the first custom sort, ItemsSource is a List<SchTrip> and not a
            // ListCollectionView. In that case the default view over the list is fetched and cast
            // instead.
            if (DataGridTrips.ItemsSource is ListCollectionView)
            {
                view = DataGridTrips.ItemsSource as ListCollectionView;
            }
            else
            {
                view = (ListCollectionView)CollectionViewSource.GetDefaultView(DataGridTrips.ItemsSource);
            }

            // Must set the sort direction, primitive sort hijacks
            e.Column.SortDirection = (e.Column.SortDirection == null || e.Column.SortDirection == ListSortDirection.Descending) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            ListSortDirection? sortDirection = e.Column.SortDirection;
            // Handled stops the DataGrid from running its own sort after this handler.
            e.Handled = true;
            // TripSorter is given the column header text and an ascending flag, so it chooses the
            // compared field by the header as displayed.
            view.CustomSort = new TripSorter(e.Column.Header.ToString(), (e.Column.SortDirection == ListSortDirection.Ascending));
            // Copying the sorted view into a new list fixes the order in the items themselves.
            this.DataGridTrips.ItemsSource = view.Cast<SchTrip>().ToList();
            this.DataGridTrips.Refresh();
            this.Cursor = Cursors.Arrow;
            // The direction saved in sortDirection is written back after ItemsSource is swapped
            // and the grid refreshed, so the column keeps showing the direction it was sorted in.
            e.Column.SortDirection = sortDirection;
        }

        /// <summary>
        /// Copies the chosen saved schedule into the schedule editor controls. The funding-source
        /// combo is cleared first, so the old selection never mixes with the new one. Picking
        /// nothing leaves the other controls as they were.
        /// </summary>
        private void DataGridSchedule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _selectedSavedSchedule = (SVClientModel.NotificationSchedule)dgNotificationSavedSchedule.SelectedItem;
            cboSchFundingSource.SelectedItem = null;
            buttonNullSchFundingSource.Visibility = Visibility.Hidden;
            if (_selectedSavedSchedule != null)
            {
                buttonNullSelectedScheduledNotification.Visibility = Visibility.Visible;
                chkScheduleEmail.IsChecked = _selectedSavedSchedule.EmailNotify;
                chkScheduleText.IsChecked = _selectedSavedSchedule.SmsNotify;
                chkScheduleVoice.IsChecked = _selectedSavedSchedule.VoiceNotify;
                // Frequency is matched against exact, case-sensitive strings. A value that matches
                // none of them checks no frequency box and leaves the current boxes as they are.
                if (_selectedSavedSchedule.Frequency.Equals("One time"))
                {
                    checkBoxSchOneTime.IsChecked = true;
                }
                else if (_selectedSavedSchedule.Frequency.Equals("Daily"))
                {
                    checkBoxSchDaily.IsChecked = true;
                }
                else if (_selectedSavedSchedule.Frequency.Equals("Weekly"))
                {
                    checkBoxSchWeekly.IsChecked = true;
                }
                else if (_selectedSavedSchedule.Frequency.Equals("Monthly"))
                {
                    checkBoxSchMonthly.IsChecked = true;
                }
                else if (_selectedSavedSchedule.Frequency.Equals("Yearly"))
                {
                    checkBoxSchYearly.IsChecked = true;
                }
                // Single throws unless exactly one saved template has the schedule's
                // TemplatePrefixCode.
                SVClientModel.NotificationTemplate selectedTemplate =
                    _savedNotifyTemplateList.Where(x => x.PrefixCode == _selectedSavedSchedule.TemplatePrefixCode).Single();
                cboScheduleNotificationTemplate.SelectedItem = selectedTemplate;
                ckbxSchExpire.IsChecked = _selectedSavedSchedule.DoesSchTaskExpire;
                ckbxSchSunday.IsChecked = _selectedSavedSchedule.RunOnSunday;
                ckbxSchMonday.IsChecked = _selectedSavedSchedule.RunOnMonday;
                ckbxSchTuesday.IsChecked = _selectedSavedSchedule.RunOnTuesday;
                ckbxSchWednesday.IsChecked = _selectedSavedSchedule.RunOnWednesday;
                ckbxSchThursday.IsChecked = _selectedSavedSchedule.RunOnThursday;
                ckbxSchFriday.IsChecked = _selectedSavedSchedule.RunOnFriday;
                ckbxSchSaturday.IsChecked = _selectedSavedSchedule.RunOnSaturday;
                ckbxSchEnabled.IsChecked = _selectedSavedSchedule.IsEnabled;
                dateSchedStartDate.Value = _selectedSavedSchedule.StartDate;
                ckbxSchLocked.IsChecked = _selectedSavedSchedule.Locked;
                // The expire date is only loaded when the schedule expires. Otherwise the picker
                // keeps whatever value it held before.
                if (_selectedSavedSchedule.DoesSchTaskExpire)
                {
                    dateSchedExpireDate.Value = _selectedSavedSchedule.ExpireDate;
                }
                txtSchNumDays.Text = (_selectedSavedSchedule.NumberDaysInAdvance).ToString();
                // FundingSourceStringList is a comma-separated list of ids. When it is set, it
                // takes precedence over the single FundingSourceId.
                if (!string.IsNullOrEmpty(_selectedSavedSchedule.FundingSourceStringList))
                {
                    string[] fSources = _selectedSavedSchedule.FundingSourceStringList.Split(',');
                    if (fSources.Count() > 0)
                    {
                        // For "3,7" this gives ids 3 and 7. int.Parse throws on an empty or
                        // non-numeric piece, such as the empty middle piece in "3,,7".
                        List<int> fundingSourceIds = fSources.Select(x => int.Parse(x)).ToList();
                        List<SVModel.FundingSource> selectedFundingSources = ((App)Application.Current).FundingSourceList.Where(fs => fundingSourceIds.Contains(fs.FundingSourceId)).ToList();
                        // Items of the combo whose id is in the list are added to its
                        // SelectedItems one by one. An id with no matching funding source is
                        // dropped without notice.
                        cboSchFundingSource.Items.Cast<SVModel.FundingSource>().Where(f => selectedFundingSources.Select(fs => fs.FundingSourceId).Contains(f.FundingSourceId)).ToList().ForEach(a =>
                        {
                            cboSchFundingSource.SelectedItems.Add(a);
                        });
                    }
                }
                else if (_selectedSavedSchedule.FundingSourceId != 0 && _selectedSavedSchedule.FundingSourceId != -1)
                {
                    SVClientModel.FundingSource selectedPaySource =
                        ((App)Application.Current).FundingSourceList.Where(x => x.FundingSourceId == _selectedSavedSchedule.FundingSourceId).Single();
                    cboSchFundingSource.SelectedItem = selectedPaySource;
                }
                else
                {
                    buttonNullSchFundingSource.Visibility = Visibility.Hidden;
                    cboSchFundingSource.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Passing false clears the chosen channel's inactive or opt-out flag. For proximity alerts
        /// it sets SameDayATR to true.
        /// </summary>
        private void buttonEnableNotification_Click(object sender, RoutedEventArgs e)
        {
            ChangeNotifcationStatus(false);
        }
        /// <summary>
        /// disable is written to the flag chosen by the radio buttons. For OptOut, true sets that flag
        /// directly; SameDayATR is set when proximity alerts are on, so it takes the opposite.
        /// </summary>
        private void ChangeNotifcationStatus(bool disable)
        {
            // With nothing selected, the process button is enabled again and no service call is
            // made.
            if ((dgCustomers.SelectedItems == null) || (dgCustomers.SelectedItems.Count == 0))
            {
                MessageBox.Show("No Customers are selected.");
                buttonProcessNotification.IsEnabled = true;
                return;
            }
            // Voice is the fallback when no radio button is checked. The checks run in order
            // (email, opt-out, text, voice, proximity), so the first checked one wins.
            SVModel.Customer.NotificationSetting setting = SVModel.Customer.NotificationSetting.Voice;
            if (radioEmailNotify.IsChecked.GetValueOrDefault())
            {
                setting = SVModel.Customer.NotificationSetting.Email;
            }
            else if (radioNotificatioOptOut.IsChecked.GetValueOrDefault())
            {
                setting = SVModel.Customer.NotificationSetting.OptOut;
            }
            else if (radioTextNotify.IsChecked.GetValueOrDefault())
            {
                setting = SVModel.Customer.NotificationSetting.Text;
            }
            else if (radioVoiceNotify.IsChecked.GetValueOrDefault())
            {
                setting = SVModel.Customer.NotificationSetting.Voice;
            }
            else if (radioProximityAlerts.IsChecked.GetValueOrDefault())
            {
                setting = SVModel.Customer.NotificationSetting.Proximity; ;
            }

            List<int> customerIds = new List<int>();
            // Each selected customer object is changed in memory before the service is called, so
            // the grid shows the new flag at once. Only the local SameDayATR is inverted; the
            // service always receives disable as it was passed.
            foreach (SVModel.Customer cust in dgCustomers.SelectedItems)
            {
                switch (setting)
                {
                    case SVModel.Customer.NotificationSetting.Voice:
                        cust.VoiceNotifyInactive = disable; break;
                    case SVModel.Customer.NotificationSetting.Text:
                        cust.TextNotifyInactive = disable; break;
                    case SVModel.Customer.NotificationSetting.OptOut:
                        cust.OptOutNotification = disable; break;
                    case SVModel.Customer.NotificationSetting.Email:
                        cust.EmailNotifyInactive = disable; break;
                    case SVModel.Customer.NotificationSetting.Proximity:
                        cust.SameDayATR = !disable; break;
                }
                customerIds.Add(cust.CustomerId);
            }
            ReportingServiceClient repProxy = ((App)System.Windows.Application.Current).GetReportServiceClient();
            repProxy.UpdateCustomersNotificationSettingCompleted += new EventHandler<UpdateCustomersNotificationSettingCompletedEventArgs>(updateCustProxy_UpdateCustomersNotificationSettingCompleted);
            // The counter is reset before any request starts. Every batch adds one before it is
            // sent, and every completion takes one away.
            notificationUpdateCounter = 0;
            // Ids are sent in batches of at most 1000. For 2500 ids, the loop sends two batches of
            // 1000 (counter 2), and the remaining 500 go below (counter 3). Exactly 1000 ids skip
            // the loop and go out as one batch.
            while (customerIds.Count > 1000)
            {
                List<int> sizeRestrictedList = customerIds.Take(1000).ToList<int>();
                customerIds.RemoveRange(0, 1000);
                notificationUpdateCounter++;
                repProxy.UpdateCustomersNotificationSettingAsync(((App)Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, CollectionUtils.ToObservableCollection(sizeRestrictedList), setting, disable);
                this.Cursor = Cursors.Wait;
            }

            if (customerIds.Count > 0)
            {
                notificationUpdateCounter++;
                repProxy.UpdateCustomersNotificationSettingAsync(((App)Application.Current).WCFToken, ((App)System.Windows.Application.Current).User.SVClientId, CollectionUtils.ToObservableCollection(customerIds), setting, disable);
                this.Cursor = Cursors.Wait;
            }

        }

        /// <summary>
        /// Runs once per batch. The customer grid is rebound only when the last outstanding batch
        /// has answered.
        /// </summary>
        private void updateCustProxy_UpdateCustomersNotificationSettingCompleted(object sender, UpdateCustomersNotificationSettingCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            notificationUpdateCounter--;
            // A failed batch shows the service's message and does not rebind. Its count is still
            // taken off, so a later successful batch can still reach zero and trigger the rebind.
            if (!e.Result)
            {
                MessageBox.Show(e.errorMsg);
                return;
            }
            this.Cursor = Cursors.Wait;
            // The test is <= 0 rather than == 0, so extra completions do not stop the rebind.
            if (notificationUpdateCounter <= 0)
            {
                BindCustomer1Grid();
            }
        }

        /// <summary>
        /// Shows the selected trip's customer and the state of each notification channel. It marks
        /// every trip of that customer in bold and collects them in _selectedCustomerTrips, then
        /// redraws the preview panes. The template code stays "Default" unless a saved template is
        /// chosen and the use-default box is unchecked.
        /// </summary>
        private void ProcessPreviewNotificationsForSelectedTrips()
        {
            SchTrip selectedTrip = (SchTrip)DataGridTrips.SelectedItem;
            _selectedCustomerTrips.Clear();
            SVClientModel.NotificationTemplate selectedTemplate = cboPreviewSavedTemplates.SelectedItem != null
                ? (SVClientModel.NotificationTemplate)cboPreviewSavedTemplates.SelectedItem : null;
            string templateCode = "Default";
            if (selectedTemplate != null)
            {
                templateCode = checkBoxPreviewUseDefaultTemplate.IsChecked.Value ? "Default" : selectedTemplate.PrefixCode;
            }
            if (selectedTrip != null)
            {
                SVModel.Customer currCustomer = selectedTrip.TripCustomer;
                borderCustInfo.Visibility = Visibility.Visible;
                borderBlank.Visibility = Visibility.Hidden;
                // Joins address, city, state and zip with ", ", for example "1 Main St,
                // Springfield, IL, 62701".
                currCustomer.AddressSummary = currCustomer.Address + ", " + currCustomer.City + ", " +
                                              currCustomer.State + ", " + currCustomer.Zip;

                // Each channel button gets the "ButtonDeleteTrip" style when its flag is set and
                // "ButtonGreenCheck" when it is not. The text blocks below show the same state in
                // words.
                buttonEmailEnabled.Style = currCustomer.EmailNotifyInactive
                    ? (Style)((App)Application.Current).Resources["ButtonDeleteTrip"]
                    : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];

                buttonTextEnabled.Style = currCustomer.TextNotifyInactive
                    ? (Style)((App)Application.Current).Resources["ButtonDeleteTrip"]
                    : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];

                buttonVoiceEnabled.Style = currCustomer.VoiceNotifyInactive
                    ? (Style)((App)Application.Current).Resources["ButtonDeleteTrip"]
                    : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];

                buttonOptOut.Style = currCustomer.OptOutNotification
                    ? (Style)((App)Application.Current).Resources["ButtonDeleteTrip"]
                    : (Style)((App)Application.Current).Resources["ButtonGreenCheck"];

                textBlockEmailEnabled.Text = currCustomer.EmailNotifyInactive ? "Disabled" : "Enabled";
                textBlockTextEnabled.Text = currCustomer.TextNotifyInactive ? "Disabled" : "Enabled";
                textBlockVoiceEnabled.Text = currCustomer.VoiceNotifyInactive ? "Disabled" : "Enabled";
                textBlockOptOut.Text = currCustomer.OptOutNotification ? "Opt Out of ALL Notifications" : "Notifications Enabled";
                this.gridCustInfo.DataContext = currCustomer;
                gridCustInfo.DataContext = selectedTrip.TripCustomer;
                // A trip is bold only when it has the same customer id as the selected trip. The
                // bold trips are the ones gathered for the preview, and _selectedCustomerTrips was
                // cleared above.
                foreach (SchTrip trip in _allTrips)
                {
                    if (trip.TripCustomer.CustomerId == selectedTrip.TripCustomer.CustomerId)
                    {
                        trip.FntWeight = "Bold";
                    }
                    else
                    {
                        trip.FntWeight = "Normal";
                    }
                    if (trip.FntWeight.Equals("Bold"))
                    {
                        _selectedCustomerTrips.Add(trip);
                    }
                }
                UpdatePreviewPanes(templateCode);
            }
            else
            {
                // With no trip selected, every trip goes back to normal weight.
                // _selectedCustomerTrips stays empty, so the preview panes are redrawn with no
                // customer trips.
                borderCustInfo.Visibility = Visibility.Hidden;
                borderBlank.Visibility = Visibility.Visible;
                foreach (SchTrip trip in _allTrips)
                {
                    trip.FntWeight = "Normal";
                }
                UpdatePreviewPanes(templateCode);
            }
        }

        private void DataGridUnsch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProcessPreviewNotificationsForSelectedTrips();
        }

        /// <summary>
        /// These completion handlers only restore the cursor. They do not read the result or its
        /// error.
        /// </summary>
        private void report_ProcessNotificationsByCustomerCompleted(object sender, ProcessNextDayNotificationsByCustomersCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void report_ProcessFacilityEmailsCompleted(object sender, SendTestFacilityEmailsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void report_ProcessSendFacilityEmailsCompleted(object sender, SendFacilityEmailsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// After a template is deleted, the editor is reset: its fields, combos and buttons are
        /// cleared, and the setup tabs are hidden behind the blank area. Templates and schedules
        /// are then reloaded, since a schedule can refer to a template by prefix code. e.Error is
        /// not checked.
        /// </summary>
        private void completedDeletingNotificationTemplate(object sender, DeleteNotificationTemplateCompletedEventArgs e)
        {
            _selectedTemplate = null;
            _selectedTemplateType = null;
            _templateLanguageSelected = null;
            cboSavedTemplates.SelectedItem = null;
            buttonDeleteSelectedTemplate.Visibility = Visibility.Hidden;
            buttonNullSelectedTemplate.Visibility = Visibility.Hidden;
            clearSelectedTemplate.Visibility = Visibility.Hidden;
            deleteSelectedTemplate.Visibility = Visibility.Hidden;
            txtTemplateName.Text = string.Empty;
            txtTemplateDescription.Text = string.Empty;
            cboTemplateType.SelectedItem = null;
            cboTemplateLanguage.SelectedItem = null;
            tcNotificationSetup.Visibility = Visibility.Hidden;
            borderBlankSetupArea.Visibility = Visibility.Visible;
            BindNotificationTemplates();
            BindNotificationSchedules();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Builds one view row per phone number and adds the per-number and daily SMS usage to it.
        /// It relies on _smsPhoneUsageList and _smsUsageByClientList being filled already, which is
        /// why the two usage callbacks start this load. A null result clears the list but does not
        /// rebind the grid.
        /// </summary>
        private void TwilioPhoneNumbersCompleted(object sender, GetAllTwilioNumbersCompletedEventArgs e)
        {
            _twilioNumbersListView.Clear();
            if (e.Result != null)
            {
                // This result also adds one to allThreeAreCompleted, the same counter the usage
                // callbacks compare with 2.
                allThreeAreCompleted++;
                foreach (SVModel.TwilioPhoneNumbers twilioNumberData in e.Result)
                {
                    SVModel.TwilioPhoneNumberView twilioNumberView = new SVModel.TwilioPhoneNumberView()
                    {
                        CreDate = twilioNumberData.CreDate,
                        PhoneNumber = twilioNumberData.PhoneNumber,
                        IsActive = twilioNumberData.IsActive,
                        IsNumberReleased = twilioNumberData.IsNumberReleased,
                        ScheduleViewerClientId = twilioNumberData.ScheduleViewerClientId,
                        Purpose = !string.IsNullOrEmpty(twilioNumberData.UsedFor) ? twilioNumberData.UsedFor.Equals("SAMEDAY") ? "PROXIMITY ALERTS" : "ATR" : "ATR"
                    };
                    // The usage lists hold numbers without the plus sign, so "+100" is matched
                    // against "100" after the '+' is removed and the text trimmed.
                    SVModel.SmsPhoneUsage useInfo = _smsPhoneUsageList.Where(x =>
                        x.PhoneNumber == twilioNumberData.PhoneNumber.Replace("+", "").Trim()).FirstOrDefault();
                    SVModel.SmsDailyUsage dailyInfo = _smsUsageByClientList.Where(x =>
                        x.PhoneNumber == twilioNumberData.PhoneNumber.Replace("+", "").Trim()).FirstOrDefault();
                    // A number with no usage entry shows 0 customers and a daily count of 0, not
                    // an empty cell.
                    if (useInfo != null)
                    {
                        twilioNumberView.CustomerCount = useInfo.TotalCustomersCount;
                    }
                    else
                    {
                        twilioNumberView.CustomerCount = 0;
                    }
                    if (dailyInfo != null)
                    {
                        twilioNumberView.MaxDailyCount = dailyInfo.SmsCount;
                    }
                    else
                    {
                        twilioNumberView.MaxDailyCount = 0;
                    }
                    _twilioNumbersListView.Add(twilioNumberView);
                }
                dgPhoneNumbers.ItemsSource = _twilioNumbersListView;
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Copies the prior-day results into _priorDayNotifyList and binds the results grid to it.
        /// When Result is null, the list is still cleared but the grid is not given a new source.
        /// </summary>
        private void PriorDayNotificationsCompleted(object sender, GetPriorDayNotificationsCompletedEventArgs e)
        {
            _priorDayNotifyList.Clear();
            if (e.Result != null)
            {
                foreach (SVClientModel.PriorDayNotifications data in e.Result)
                {
                    _priorDayNotifyList.Add(data);
                }
                dgNotificationResults.ItemsSource = _priorDayNotifyList;
            }
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Each of the two usage callbacks fills its own list and adds one to allThreeAreCompleted.
        /// Whichever arrives second brings it to 2 and loads the phone numbers, in either order. A
        /// null result still counts, with an empty list.
        /// </summary>
        private void GetSmsUsageByClientCompleted(object sender, GetSmsUsageByClientCompletedEventArgs e)
        {
            _smsUsageByClientList.Clear();
            if (e.Result != null)
            {
                foreach (SVModel.SmsDailyUsage data in e.Result)
                {
                    _smsUsageByClientList.Add(data);
                }
            }
            allThreeAreCompleted++;
            if (allThreeAreCompleted == 2)
            {
                BindTwilioPhoneNumbers();
            }
        }
        private void GetSmsUsagePerPhoneNumberCompleted(object sender, GetSmsUsagePerPhoneNumberCompletedEventArgs e)
        {
            _smsPhoneUsageList.Clear();
            if (e.Result != null)
            {
                foreach (SVModel.SmsPhoneUsage data in e.Result)
                {
                    _smsPhoneUsageList.Add(data);
                }
            }
            allThreeAreCompleted++;
            if (allThreeAreCompleted == 2)
            {
                BindTwilioPhoneNumbers();
            }
        }

        #region Send Facility Email
        /// <summary>
        /// Loads the facility locations of the chosen date's calendar trips into the facility grid.
        /// </summary>
        private void GetLocations()
        {
            // With no date chosen, nothing is requested and no message is shown.
            if (!datePickForFacilityEmailCustomers.SelectedDate.HasValue)
            {
                return;
            }
            ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            report.GetDistinctCalendarTripLocationsCompleted += report_GetDistinctCalendarTripLocationsCompleted;
            // The date is sent as text made by ToShortDateString, so its format follows the
            // current culture.
            report.GetDistinctCalendarTripLocationsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                datePickForFacilityEmailCustomers.SelectedDate.Value.ToShortDateString());
            this.Cursor = Cursors.Wait;
        }

        private void report_GetDistinctCalendarTripLocationsCompleted(object sender, GetDistinctCalendarTripLocationsCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // On an error only the message is shown, and the grid keeps its previous rows.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            dgNotificationSendFacilityEmail.ItemsSource = e.Result;
            // The count comes first in the header, for example "4 Facilities With Trips For ". The
            // "no facility trips" notice is shown only when the count is zero.
            facEmailCustomerGridHeader.Text = e.Result.Count + " Facilities With Trips For ";
            lblFacilityEmailCustomers.Text = "There are no facility trips for the selected date.";
            borderFacilityEmailCustomers.Visibility = e.Result.Count == 0 ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Sets the facility tab's controls from its check boxes: the test address is used only in
        /// test mode, and a saved template is picked only when the default is not used.
        /// </summary>
        private void BindFacilityDataProcessing()
        {
            bool isTest = facilityTest.IsChecked.GetValueOrDefault();
            txtFacilityEmailAddressTest.IsEnabled = isTest;
            btnTextSendFacilityEmail.Text = isTest ? "Send Test Facility Emails" : "Send Facility Emails";
            sendFacilityEmailInfo.Text = isTest ? "Test emails go to the address above." : "Emails go to each facility's address.";
            spSelectAnyFacilityTemplate.IsEnabled = !facilityCheckBoxUseDefaultTemplate.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// These four handlers react to both checking and unchecking the two boxes, so the tab's
        /// controls always match the boxes' current state.
        /// </summary>
        private void facilityTest_Checked(object sender, RoutedEventArgs e)
        {
            BindFacilityDataProcessing();
        }

        private void facilityTest_Unchecked(object sender, RoutedEventArgs e)
        {
            BindFacilityDataProcessing();
        }

        private void facilityCheckBoxUseDefault_Checked(object sender, RoutedEventArgs e)
        {
            BindFacilityDataProcessing();
        }

        private void faciltiyCheckBoxUseDefault_Unchecked(object sender, RoutedEventArgs e)
        {
            BindFacilityDataProcessing();
        }

        /// <summary>
        /// Clearing the template selection also hides this clear button.
        /// </summary>
        private void buttonNullSelectedFacilityTemplate_Click(object sender, RoutedEventArgs e)
        {
            cboFacilitySavedTemplates.SelectedItem = null;
            buttonNullSelectedFacilityTemplate.Visibility = Visibility.Hidden;
        }

        private void btnRefreshFacilityEmail_Click(object sender, RoutedEventArgs e)
        {
            GetLocations();
        }

        /// <summary>
        /// Sends the facility emails of the chosen date, or in test mode sends them to the test
        /// address. The grid's locations carry no id, so no location list narrows the send.
        /// </summary>
        private void btnSendFaciltiyEmails_Click(object sender, RoutedEventArgs e)
        {
            if (!datePickForFacilityEmailCustomers.SelectedDate.HasValue)
            {
                MessageBox.Show("Please select a date.");
                return;
            }
            string templatePrefix = "Default";
            SVModel.NotificationTemplate template = (SVModel.NotificationTemplate)cboFacilitySavedTemplates.SelectedItem;
            // A template chosen in the combo is used only while the use-default box is unchecked.
            // Otherwise the prefix "Default" is sent.
            if (!facilityCheckBoxUseDefaultTemplate.IsChecked.GetValueOrDefault() && template != null)
            {
                templatePrefix = template.PrefixCode;
            }
            var commonLocList = new System.Collections.ObjectModel.ObservableCollection<Guid>();
            DateTime serviceDate = datePickForFacilityEmailCustomers.SelectedDate.Value;
            ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
            // Test mode needs a test address, which is not checked for format, and it skips the
            // confirmation. The real send asks for OK first and also passes the current user's
            // email.
            if (facilityTest.IsChecked.GetValueOrDefault())
            {
                if (string.IsNullOrEmpty(txtFacilityEmailAddressTest.Text))
                {
                    MessageBox.Show("Please enter the test email address.");
                    return;
                }
                report.SendTestFacilityEmailsCompleted += report_ProcessFacilityEmailsCompleted;
                // The test call takes the date before the location list, while the real call takes
                // the list first. The order must follow each service method's signature.
                report.SendTestFacilityEmailsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                    serviceDate, commonLocList, txtFacilityEmailAddressTest.Text, templatePrefix);
            }
            else
            {
                if (MessageBox.Show("Send facility emails for " + serviceDate.ToShortDateString() + "?", "Confirm Operation", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    return;
                }
                report.SendFacilityEmailsCompleted += report_ProcessSendFacilityEmailsCompleted;
                report.SendFacilityEmailsAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                    commonLocList, serviceDate, templatePrefix, ((App)Application.Current).User.Email);
            }
            // The wait cursor is reset by the matching Completed handler,
            // report_ProcessFacilityEmailsCompleted or report_ProcessSendFacilityEmailsCompleted.
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Copies the clicked text block's text to the clipboard.
        /// </summary>
        private void TextBlock_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var textBlock = sender as TextBlock;
            // Null or empty text leaves the clipboard unchanged.
            if (textBlock != null && !string.IsNullOrEmpty(textBlock.Text))
            {
                Clipboard.SetText(textBlock.Text);
            }
        }
        #endregion

        /// <summary>
        /// Checking a filter radio turns its filter on: the pair's clear button shows, and the
        /// flag records whether the "is disabled" side was chosen.
        /// </summary>
        private void radioButtons_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // One handler serves every filter pair, and the sender picks the branch. Choosing
            // radioFilterTextIsDisabled, for example, sets isTextInactiveFilter to true, and
            // radioFilterTextEnabled sets it to false. The Cust pairs set their own flags,
            // separate from the others. A sender that matches no pair changes nothing, and the
            // handler only sets the flags without applying any filter itself.
            if (sender == radioFilterCustEmailEnabled || sender == radioFilterCustEmailIsDisabled)
            {
                buttonNullCustEmailFilter.Visibility = Visibility.Visible;
                isCustEmailInactiveFilter = sender == radioFilterCustEmailIsDisabled;
            }
            else if (sender == radioFilterCustTextEnabled || sender == radioFilterCustTextIsDisabled)
            {
                buttonNullCustTextFilter.Visibility = Visibility.Visible;
                isCustTextInactiveFilter = sender == radioFilterCustTextIsDisabled;
            }
            else if (sender == radioFilterCustVoiceEnabled || sender == radioFilterCustVoiceIsDisabled)
            {
                buttonNullCustVoiceFilter.Visibility = Visibility.Visible;
                isCustVoiceInactiveFilter = sender == radioFilterCustVoiceIsDisabled;
            }
            else if (sender == radioFilterCustOptoutEnabled || sender == radioFilterCustOptoutIsDisabled)
            {
                buttonNullCustOptoutFilter.Visibility = Visibility.Visible;
                isCustOptOutFilter = sender == radioFilterCustOptoutIsDisabled;
            }
            else if (sender == radioFilterEmailEnabled || sender == radioFilterEmailIsDisabled)
            {
                buttonNullEmailFilter.Visibility = Visibility.Visible;
                isEmailInactiveFilter = sender == radioFilterEmailIsDisabled;
            }
            else if (sender == radioFilterTextEnabled || sender == radioFilterTextIsDisabled)
            {
                buttonNullTextFilter.Visibility = Visibility.Visible;
                isTextInactiveFilter = sender == radioFilterTextIsDisabled;
            }
            else if (sender == radioFilterVoiceEnabled || sender == radioFilterVoiceIsDisabled)
            {
                buttonNullVoiceFilter.Visibility = Visibility.Visible;
                isVoiceInactiveFilter = sender == radioFilterVoiceIsDisabled;
            }
            else if (sender == radioFilterOptoutEnabled || sender == radioFilterOptoutIsDisabled)
            {
                buttonNullOptoutFilter.Visibility = Visibility.Visible;
                isOptOutFilter = sender == radioFilterOptoutIsDisabled;
            }
            else if (sender == radioFilterSentEnabled || sender == radioFilterSentIsDisabled)
            {
                // For the sent filter, the "IsDisabled" radio sets isNotificatonSentFilter to
                // true.
                buttonNullSentFilter.Visibility = Visibility.Visible;
                isNotificatonSentFilter = sender == radioFilterSentIsDisabled;
            }
        }
    }
}
