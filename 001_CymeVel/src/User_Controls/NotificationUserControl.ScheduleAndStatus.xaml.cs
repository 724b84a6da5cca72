/*
 * Handles the schedule, enable/disable and report-service parts of the notification control.
 * Selecting a saved schedule copies its fields into the schedule form. The enable and disable
 * buttons change one notification setting on the selected customers and send the customer ids to
 * the report service in batches of 1000. The shared notificationUpdateCounter lets the completion
 * handler reload the customer grid only after the last batch answers. The other handlers fill
 * private lists from service results, bind them to grids or combo boxes, and restore the arrow
 * cursor; two SMS usage handlers and the phone number handler share the allThreeAreCompleted
 * counter.
 */
using Microsoft.Win32;
using CymeVel.User_Controls;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using SVModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
	/// <summary>
	/// Interaction logic for NotificationUserControl.xaml
	/// </summary>
	public partial class NotificationUserControl : UserControl
	{
		#region Setup Schedule
		/// <summary>
		/// Copies the selected saved schedule into the schedule form; when the selection is cleared
		/// (null), no form control is changed apart from the funding source reset above the null
		/// check. Only the checkbox matching the Frequency text is set, and only for the five
		/// listed strings.
		/// </summary>
		private void DataGridSchedule_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			_selectedSavedSchedule = (NotificationSchedule)dgNotificationSavedSchedule.SelectedItem;
			// Funding source selection is reset before the new schedule's funding sources are
			// applied below.
			cboSchFundingSource.SelectedItem = null;
			buttonNullSchFundingSource.Visibility = System.Windows.Visibility.Hidden;
			if (_selectedSavedSchedule!=null)
			{
				buttonNullSelectedScheduledNotification.Visibility = System.Windows.Visibility.Visible ;
				chkScheduleEmail.IsChecked = _selectedSavedSchedule.EmailNotify ;
				chkScheduleText.IsChecked = _selectedSavedSchedule.SmsNotify;
				chkScheduleVoice.IsChecked = _selectedSavedSchedule.VoiceNotify ;
				if (_selectedSavedSchedule.Frequency.Equals("One time"))
				{
					checkBoxSchOneTime.IsChecked = true;
				}
				else if(_selectedSavedSchedule.Frequency.Equals("Daily"))
				{
					checkBoxSchDaily.IsChecked = true;
				}else if (_selectedSavedSchedule.Frequency.Equals("Weekly"))
				{
					checkBoxSchWeekly.IsChecked = true;
				}else if (_selectedSavedSchedule.Frequency.Equals("Monthly"))
				{
					checkBoxSchMonthly.IsChecked = true;
				}else if (_selectedSavedSchedule.Frequency.Equals("Yearly"))
				{
					checkBoxSchYearly.IsChecked = true;
				}
				// Single requires exactly one saved template whose PrefixCode matches the
				// schedule's; zero or several matches throw.
				var selectedTemplate = _savedNotifyTemplateList.Where(x=>x.PrefixCode==_selectedSavedSchedule.TemplatePrefixCode).Single();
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
				// The expire date picker is only written when the schedule expires, so a
				// non-expiring schedule leaves whatever value it already showed.
				if (_selectedSavedSchedule.DoesSchTaskExpire)
				{
					dateSchedExpireDate.Value = _selectedSavedSchedule.ExpireDate;
				}
				txtSchNumDays.Text = _selectedSavedSchedule.NumberDaysInAdvance.ToString();
				//Funding Source
				if (!string.IsNullOrEmpty(_selectedSavedSchedule.FundingSourceStringList))
				{
					// FundingSourceStringList holds comma-separated ids; for example "3,7" splits
					// to ["3","7"] and parses to ids 3 and 7.
					string[] fundingSourcesStringArray = _selectedSavedSchedule.FundingSourceStringList.Split(',');
					if (fundingSourcesStringArray.Count() > 0)
					{
						// int.Parse throws on any piece that is not a whole number, including an
						// empty piece from a trailing comma.
						var fundingSourceIds = fundingSourcesStringArray.Select(int.Parse).ToList();
						var selectedFundingSources = App.Current.FundingSourceList.Where(fs => fundingSourceIds.Contains(fs.FundingSourceId)).ToList();
						// The items added are taken from the combo box's own Items, matched by
						// FundingSourceId, so the selected objects are the ones the combo box
						// displays.
						var fundingSourcesFilter = cboSchFundingSource.Items.Cast<FundingSource>().Where(f => selectedFundingSources.Select(fs => fs.FundingSourceId).Contains(f.FundingSourceId)).ToList();
						fundingSourcesFilter.ForEach(a => cboSchFundingSource.SelectedItems.Add(a));
					}
				}
				else if (_selectedSavedSchedule.FundingSourceId!=0 && _selectedSavedSchedule.FundingSourceId!=-1)
				{
					// Single requires exactly one entry in App.Current.FundingSourceList with this
					// id.
					var selectedFundingSource = App.Current.FundingSourceList.Where(x=>x.FundingSourceId==_selectedSavedSchedule.FundingSourceId).Single();
					cboSchFundingSource.SelectedItem = selectedFundingSource;
				}
				else
				{
					buttonNullSchFundingSource.Visibility = System.Windows.Visibility.Hidden;
					cboSchFundingSource.SelectedItem = null;
				}
			}
		}
		#endregion
		#region Setup Tab
		/// <summary>
		/// Enabling passes disable = false; for proximity alerts that turns SameDayATR on.
		/// </summary>
		private void buttonEnableNotification_Click(object sender, RoutedEventArgs e)
		{
			ChangeNotifcationStatus(false);
		}



        /// <summary>
        /// Applies the radio-selected notification setting to every selected customer, then sends
        /// the ids to the service. If no radio is checked the setting stays at enum value 0 and is
        /// still sent.
        /// </summary>
        private void ChangeNotifcationStatus(bool disable)
        {
            // With no selected customers nothing is sent, and the process button is re-enabled.
            if(dgCustomers.SelectedItems == null || dgCustomers.SelectedItems.Count == 0)
            {
                MessageBox.Show("No Customers are selected.");
                buttonProcessNotification.IsEnabled = true;
                return;
            }
            Customer.NotificationSetting notificationSetting = 0;
            if (radioEmailNotify.IsChecked == true) { notificationSetting = Customer.NotificationSetting.Email; }
            else if (radioNotificatioOptOut.IsChecked == true) { notificationSetting = Customer.NotificationSetting.Opt_Out; }
            else if (radioTextNotify.IsChecked == true) { notificationSetting = Customer.NotificationSetting.Text; }
            else if (radioVoiceNotify.IsChecked == true) { notificationSetting = Customer.NotificationSetting.Voice; }
			else if (radioProximityAlerts.IsChecked == true) { notificationSetting = Customer.NotificationSetting.ProximityAlerts; }


			List<int> customerIds = new List<int>();
			foreach (Customer cust in dgCustomers.SelectedItems)
            {
                // Each setting maps to its own customer flag. Voice, text, email and opt-out store
                // the disable value directly, while proximity alerts store its inverse.
                switch (notificationSetting)
                {
                    case Customer.NotificationSetting.Voice:
                        cust.VoiceNotifyInactive = disable;
                        break;

                    case Customer.NotificationSetting.Text:
                        cust.TextNotifyInactive = disable;
                        break;

                    case Customer.NotificationSetting.Opt_Out:
                        cust.OptOutNotification = disable;
                        break;

                    case Customer.NotificationSetting.Email:
                        cust.EmailNotifyInactive = disable;
                        break;
                    case Customer.NotificationSetting.ProximityAlerts:
                        // The proximity alerts choice is stored in SameDayATR, which is set
                        // when the alerts are on.
                        cust.SameDayATR = !disable;
						break;
                }
                // Every selected customer id is collected, whether or not the switch changed a
                // field.
                customerIds.Add(cust.CustomerId);
            }
            // The completion handler is attached before any call is made, so every batch reply
            // reaches updateCustProxy_UpdateCustomersNotificationSettingCompleted.
            var proxy = App.Current.GetReportServiceClient();
            proxy.UpdateCustomersNotificationSettingCompleted += new EventHandler<CymeVel.ReportService.UpdateCustomersNotificationSettingCompletedEventArgs>(updateCustProxy_UpdateCustomersNotificationSettingCompleted);

            // The counter starts at 0 and is incremented once per batch sent; the completion
            // handler decrements it.
            notificationUpdateCounter = 0;
            // Ids are sent in chunks of 1000. For 2500 ids this loop sends 1000 and 1000, the
            // block below sends the remaining 500, and the counter ends at 3.
            while (customerIds.Count > 1000)
            {
                var customerList = customerIds.Take(1000).ToList();
                customerIds.RemoveRange(0, 1000);
                notificationUpdateCounter++;
                

                proxy.UpdateCustomersNotificationSettingAsync(App.Current.WCFToken, App.Current.User.SVClientId, customerList.ToObservableCollection(), notificationSetting, disable);
				this.Cursor = Cursors.Wait;
            }
            // Sends the final partial batch; an exact multiple of 1000 leaves nothing here.
            if (customerIds.Count > 0)
            {
                notificationUpdateCounter++;
                proxy.UpdateCustomersNotificationSettingAsync(App.Current.WCFToken, App.Current.User.SVClientId, customerIds.ToObservableCollection(), notificationSetting, disable);
                this.Cursor = Cursors.Wait;
            }
        }


		#endregion



		#region Report Service Events
		/// <summary>
		/// Runs once per batch reply. A failed reply shows the error message and does not reload
		/// the grid; a success reloads the customer grid only once the counter reaches 0, after the
		/// last batch has answered.
		/// </summary>
		void updateCustProxy_UpdateCustomersNotificationSettingCompleted(object sender, CymeVel.ReportService.UpdateCustomersNotificationSettingCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
            notificationUpdateCounter--;
			if (e.Result == false)
			{
				MessageBox.Show(e.errorMsg);
			}
			else
			{
                // The wait cursor is set again on success because a grid reload may follow.
                this.Cursor = Cursors.Wait;
                if (notificationUpdateCounter <= 0)
                {
                    BindCustomer1Grid();
                }
			}
		}

		/// <summary>
		/// These three completion handlers only restore the arrow cursor.
		/// </summary>
		void report_ProcessNotificationsByCustomerCompleted(object sender, CymeVel.ReportService.ProcessNextDayNotificationsByCustomersCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}
		void report_ProcessFacilityEmailsCompleted(object sender, CymeVel.ReportService.SendTestFacilityEmailsCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}
		void report_ProcessSendFacilityEmailsCompleted(object sender, CymeVel.ReportService.SendFacilityEmailsCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}
		/// <summary>
		/// After a template is deleted, every template selection field is cleared and the setup
		/// tabs are hidden behind the blank area. Templates and schedules are then reloaded from
		/// the service.
		/// </summary>
		void completedDeletingNotificationTemplate(object sender, CymeVel.ReportService.DeleteNotificationTemplateCompletedEventArgs e)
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
			tcNotificationSetup.Visibility = Visibility.Hidden ;
			borderBlankSetupArea.Visibility = Visibility.Visible ;
			BindNotificationTemplates();
			BindNotificationSchedules();
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Builds one view row per number returned by the service. allThreeAreCompleted is only
		/// incremented when the result is not null.
		/// </summary>
		void TwilioPhoneNumbersCompleted(object sender, CymeVel.ReportService.GetAllTwilioNumbersCompletedEventArgs e)
		{
			_twilioNumbersListView.Clear();
			if (e.Result != null)
			{
				allThreeAreCompleted++;
				foreach (var twilioNumberData in e.Result)
				{
					// Purpose is "PROXIMITY ALERTS" only when UsedFor is exactly "SAMEDAY"; any
					// other value, empty or null becomes "ATR".
					TwilioPhoneNumberView twilioPhoneNumber = new TwilioPhoneNumberView()
					{
						CreDate = twilioNumberData.CreDate,
						PhoneNumber = twilioNumberData.PhoneNumber,
						IsActive = twilioNumberData.IsActive,
						IsNumberReleased = twilioNumberData.IsNumberReleased,
						ScheduleViewerClientId = twilioNumberData.ScheduleViewerClientId,
						Purpose =!string.IsNullOrEmpty(twilioNumberData.UsedFor) ? twilioNumberData.UsedFor.Equals("SAMEDAY") ? "PROXIMITY ALERTS" : "ATR" : "ATR"
					};
					// The usage lists store numbers without the leading plus sign, so it is
					// removed and the text trimmed before comparing. The first match is used.
					var phoneNumberUsageForCustomers = _smsPhoneUsageList.Where(x => x.PhoneNumber == twilioNumberData.PhoneNumber.Replace("+","").Trim()).FirstOrDefault();
					var phoneNumberUsageForEventDate = _smsUsageByClientList.Where(x => x.PhoneNumber == twilioNumberData.PhoneNumber.Replace("+", "").Trim()).FirstOrDefault();
					// Numbers with no usage row get a count of 0 instead of being left unset.
					if (phoneNumberUsageForCustomers!=null)
					{
						twilioPhoneNumber.CustomerCount = phoneNumberUsageForCustomers.TotalCustomersCount;
					}
					else
					{
						twilioPhoneNumber.CustomerCount = 0;
					}
					if (phoneNumberUsageForEventDate!=null)
					{
						twilioPhoneNumber.MaxDailyCount = phoneNumberUsageForEventDate.SmsCount;
					}
					else
					{
						twilioPhoneNumber.MaxDailyCount = 0;
					}
					_twilioNumbersListView.Add(twilioPhoneNumber);
				}
				this.dgPhoneNumbers.ItemsSource = _twilioNumbersListView;
			}
			this.Cursor = Cursors.Arrow;
		}

		void PriorDayNotificationsCompleted(object sender, CymeVel.ReportService.GetPriorDayNotificationsCompletedEventArgs e)
		{
			_priorDayNotifyList.Clear();
			if (e.Result != null)
			{
				foreach (var prioDayNotify in e.Result)
				{
					_priorDayNotifyList.Add(prioDayNotify);
				}
				dgNotificationResults.ItemsSource = _priorDayNotifyList;
			}
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Fills _smsUsageByClientList, which the phone number handler reads for MaxDailyCount. The
		/// handler that brings the shared counter to 2 starts the phone number load.
		/// </summary>
		void GetSmsUsageByClientCompleted(object sender, CymeVel.ReportService.GetSmsUsageByClientCompletedEventArgs e)
		{
			_smsUsageByClientList.Clear();
			if (e.Result != null)
			{
				foreach (var smsUsageData in e.Result)
				{
					_smsUsageByClientList.Add(smsUsageData);
				}
			}
			// The counter is incremented even when the result is null, so a null result still
			// counts toward starting the phone number load.
			allThreeAreCompleted++;
			if (allThreeAreCompleted==2)
			{
				BindTwilioPhoneNumbers();
			}
		}

		/// <summary>
		/// Fills _smsPhoneUsageList, which supplies CustomerCount; it uses the same shared counter
		/// and trigger as GetSmsUsageByClientCompleted.
		/// </summary>
		void GetSmsUsagePerPhoneNumberCompleted(object sender, CymeVel.ReportService.GetSmsUsagePerPhoneNumberCompletedEventArgs e)
		{
			_smsPhoneUsageList.Clear();
			if (e.Result != null)
			{
				foreach (var smsUsageData in e.Result)
				{
					_smsPhoneUsageList.Add(smsUsageData);
				}
			}
			allThreeAreCompleted++;
			if (allThreeAreCompleted == 2)
			{
				BindTwilioPhoneNumbers();
			}
		}

		/// <summary>
		/// Refills the saved template list and rebinds every template combo box from it. Any
		/// exception during the rebinding is caught and ignored, so the cursor is still restored.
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
					// _displayedTemplatePrefix selects a template by prefix once and is then
					// cleared, so later reloads do not reselect it.
					if (!string.IsNullOrEmpty(_displayedTemplatePrefix))
					{
						cboSavedTemplates.ItemsSource = _savedNotifyTemplateList;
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
					// Each combo's current selection is read before its ItemsSource is set again.
					// It is then found in the refreshed list by PrefixCode; Single needs exactly
					// one match.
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
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Adds prior-day notification counts to customers already in _LiveList, matched by
		/// CustomerId. Types other than "Email", "SMS" and "Voice", and customers not in the list,
		/// are skipped.
		/// </summary>
		void LivePriorDayNotificationsCompleted(object sender, CymeVel.ReportService.GetPriorDayNotificationsCompletedEventArgs e)

		{
			if (e.Result != null)
			{
				foreach (var priorDayNotify in e.Result)
				{
					var customer = _LiveList.Where(x => x.CustomerId == priorDayNotify.CustomerId).FirstOrDefault();
					if (customer != null)
					{
						if (priorDayNotify.NotificationType.Equals("Email"))
						{
							// Counts are added to the customer's existing values; this handler
							// does not reset them first.
							customer.EmailCount++;
						}
						else if (priorDayNotify.NotificationType.Equals("SMS"))
						{
							customer.TextCount++;
						}
						else if (priorDayNotify.NotificationType.Equals("Voice"))
						{
							customer.VoiceCount++;
						}
					}
				}
			}
			dgLiveCustomers.ItemsSource = _LiveList;
			// An empty live list hides the grid and shows the message border instead; otherwise
			// the header is prefixed with the customer count.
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
		/// ItemsSource is cleared before the shared log list is refilled. When the result is null
		/// the grid stays unbound.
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
		/// Fills the same _tsNotificationLogList and grid as TSNotificationsLogCompleted, limited
		/// to the chosen date.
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
		#endregion

		/// <summary>
		/// Disabling passes true, which marks the chosen channel inactive or opted out, and turns
		/// SameDayATR off for proximity alerts.
		/// </summary>
		private void buttonDisableNotification_Click(object sender, RoutedEventArgs e)
		{
			ChangeNotifcationStatus(true);
		}
		/// <summary>
		/// Any change to the email filter shows its clear button.
		/// </summary>
		private void emailFilter_SelectionChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			buttonNullEmailFilter.Visibility = System.Windows.Visibility.Visible ;
		}
	}
}
