/*
 * Handles selection changes, filter controls and search buttons for the notification screen's
 * tabs, combos and grids. Switching the outer tab seeds empty date pickers, mostly with tomorrow
 * in client time, and calls the bind methods that fill that tab. Combo handlers copy the chosen
 * funding source, space type, language, template type or saved template into shared fields such as
 * _fundingSourceId, _selectedTemplateType, _selectedTemplate and prefixNotificationSettings, and
 * reveal the matching clear buttons. BindCustomer1Grid reads those fields and sends a service
 * query whose result comes back through a completion handler. FilterLiveCustomers instead filters
 * the already-loaded _LiveList on the client.
 */
using CymeVel.ReportService;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace CymeVel.User_Controls
{
	public partial class NotificationUserControl_orig : UserControl
	{
		/// <summary>
		/// Each case fills or refreshes only its own tab, and only as far as that tab's state
		/// requires; a header that matches no case does nothing.
		/// </summary>
		private void tcNotificationsInner_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged bubbles up from nested selectors such as inner tabs, combos and
			// grids. Without this check, picking a row or a combo item inside a tab would rerun
			// the tab-entry logic below.
			if (e.OriginalSource != this.tcNotifications)
			{
				return;
			}
			// The header text chooses the case, so renaming a tab header in XAML stops its case
			// from running without any error.
			TabItem tabItem = (TabItem)((TabControl)sender).SelectedItem;
			if (tabItem != null)
			{
				string header = tabItem.Header.ToString();
				if (header != null)
				{
					switch (header)
					{
					case "Phone Numbers":
						// Usage data loads only while allThreeAreCompleted is zero. The Wait
						// cursor set here is not restored by this method.
						if (this.allThreeAreCompleted == 0)
						{
							base.Cursor = Cursors.Wait;
							this.BindGetSmsUsageByClient();
							this.BindSmsUsagePerPhoneNumber();
						}
						return;
					case "Preview & Test":
						// A date the user chose earlier is kept, and only an empty picker is
						// seeded. For example, a client-local now of 14:30 on the 10th gives
						// midnight on the 11th.
						if (this.datePickTrips.SelectedDate == null)
						{
							this.datePickTrips.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
						}
						return;
					case "Send Facility Email":
						if (this.datePickForFacilityEmailCustomers.SelectedDate == null)
						{
							this.datePickForFacilityEmailCustomers.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
						}
						// Locations and facility data are rebound on every visit to this tab,
						// while the date is set only the first time.
						this.GetLocations();
						this.BindFacilityDataProcessing();
						return;
					case "Results":
						// Both pickers start on tomorrow, so the first view covers a single day.
						// The grid is emptied before BindPriorDayNotify so that rows from an
						// earlier query do not stay on screen.
						if (this.dateFromPickForNotificatonResults.SelectedDate == null && this.dateFromPickForNotificatonResults.SelectedDate == null)
						{
							this.dateFromPickForNotificatonResults.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
							this.dateToPickForNotificatonResults.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
							this.dgNotificationResults.ItemsSource = null;
							this.BindPriorDayNotify();
						}
						return;
					case "History":
						// The seeded range runs from 30 days back to tomorrow. For example, a now
						// of the 31st gives the 1st through the 1st of the next month. The history
						// is rebound on every visit, whatever the dates.
						if (this.datePickFromDateHistory.SelectedDate == null && this.datePickFromDateHistory.SelectedDate == null)
						{
							this.datePickFromDateHistory.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(-30.0));
							this.datePickToDateHistory.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
						}
						this.BindNotificationHistoryByDate();
						return;
					case "Schedule":
						// Schedules load only while isNotSchDataLoaded is true; nothing in this
						// method clears that flag.
						if (this.isNotSchDataLoaded)
						{
							this.BindNotificationSchedules();
						}
						return;
					case "Live Processing":
						// After the client's notification settings change, the live date is
						// cleared and then seeded again with tomorrow, which discards any date the
						// user picked. The flag is then reset, so later visits keep the user's
						// date.
						if (this._clientNotifySettingsChanged)
						{
							this.datePickForLiveCustomers.SelectedDate = null;
						}
						if (this.datePickForLiveCustomers.SelectedDate == null)
						{
							this.datePickForLiveCustomers.SelectedDate = new DateTime?(CymeVel.Tools.UtilTool.NowForClient().Date.AddDays(1.0));
						}
						if (this._clientNotifySettingsChanged)
						{
							this._clientNotifySettingsChanged = false;
						}
						// Each of the three channels shows either its enabled pair or its disabled
						// pair of button and label, never both. The choice follows the client's
						// EmailNotify, VoiceNotify and TextNotify settings.
						if (((App)Application.Current).ClientData.EmailNotify)
						{
							this.btnEmailDisabled.Visibility = Visibility.Collapsed;
							this.txtEmailDisabled.Visibility = Visibility.Collapsed;
							this.btnEmailEnabled.Visibility = Visibility.Visible;
							this.txtEmailEnabled.Visibility = Visibility.Visible;
						}
						else
						{
							this.btnEmailDisabled.Visibility = Visibility.Visible;
							this.txtEmailDisabled.Visibility = Visibility.Visible;
							this.btnEmailEnabled.Visibility = Visibility.Collapsed;
							this.txtEmailEnabled.Visibility = Visibility.Collapsed;
						}
						if (((App)Application.Current).ClientData.VoiceNotify)
						{
							this.btnVoiceDisabled.Visibility = Visibility.Collapsed;
							this.txtVoiceDisabled.Visibility = Visibility.Collapsed;
							this.btnVoiceEnabled.Visibility = Visibility.Visible;
							this.txtVoiceEnabled.Visibility = Visibility.Visible;
						}
						else
						{
							this.btnVoiceDisabled.Visibility = Visibility.Visible;
							this.txtVoiceDisabled.Visibility = Visibility.Visible;
							this.btnVoiceEnabled.Visibility = Visibility.Collapsed;
							this.txtVoiceEnabled.Visibility = Visibility.Collapsed;
						}
						if (((App)Application.Current).ClientData.TextNotify)
						{
							this.btnTextDisabled.Visibility = Visibility.Collapsed;
							this.txtTextDisabled.Visibility = Visibility.Collapsed;
							this.btnTextEnabled.Visibility = Visibility.Visible;
							this.txtTextEnabled.Visibility = Visibility.Visible;
							return;
						}
						this.btnTextDisabled.Visibility = Visibility.Visible;
						this.txtTextDisabled.Visibility = Visibility.Visible;
						this.btnTextEnabled.Visibility = Visibility.Collapsed;
						this.txtTextEnabled.Visibility = Visibility.Collapsed;
						return;
					default:
						return;
					}
				}
			}
		}
		/// <summary>
		/// The completion handler is subscribed before the async call starts, so the result has a
		/// handler when it arrives. The Wait cursor is set after the call is dispatched.
		/// </summary>
		private void BindNotificationSchedules()
		{
			ReportingServiceClient reportServiceClient = ((App)Application.Current).GetReportServiceClient();
			reportServiceClient.GetNotificationSchedulesCompleted += this.report_NotificationScheduleCompleted;
			reportServiceClient.GetNotificationSchedulesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
			base.Cursor = Cursors.Wait;
		}
		/// <summary>
		/// The grid and the count label are reset first, so an earlier result does not stay visible
		/// while the query runs. The matches arrive in client_GetCustomersWithHint2Completed.
		/// </summary>
		protected void BindCustomer1Grid()
		{
			// A reversed range is swapped only while trip-date filtering is on, and the swap
			// updates both the fields and the pickers. For example, a range from the 20th to the
			// 5th becomes the 5th to the 20th.
			if (this.chkFilterByTripDateRange.IsChecked.GetValueOrDefault() && this.fromDate > this.toDate)
			{
				MessageBox.Show("The from date cannot occur after the to date.\nSwapping the dates to correct.", "Invalid Date Range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				DateTime dateTime = this.fromDate;
				DateTime dateTime2 = this.toDate;
				this.dpFromDate.SelectedDate = new DateTime?(this.fromDate = dateTime2);
				this.dpToDate.SelectedDate = new DateTime?(this.toDate = dateTime);
			}
			this.dgCustomers.ItemsSource = null;
			this.customerCountLabel.Text = "Total Customers: 0";
			SVServiceReference.Service1Client svClient = ((App)Application.Current).GetSVServiceClient();
			svClient.GetCustomersWithHint2Completed += this.client_GetCustomersWithHint2Completed;
			base.Cursor = Cursors.Wait;
			int? fundingSourceId = null;
			// An empty or unexpected selection makes the cast or the member access throw. The
			// empty catch then keeps the previous _fundingSourceId.
			try
			{
				this._fundingSourceId = new int?(((FundingSource)this.cboFundingSource.SelectedItem).FundingSourceId);
			}
			catch
			{
			}
			// A null funding source is sent as 0. Each null-filter button is sent as true while it
			// is visible, followed by the four inactive and opt-out flags.
			svClient.GetCustomersWithHint2Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, this.tbFirstName.Text, this.tbLastName.Text, this.tbHomePhone.Text, this.tbPolicy.Text, ((fundingSourceId = this._fundingSourceId) == null) ? 0 : fundingSourceId.Value, false, this._spaceTypeId, this.buttonNullCustEmailFilter.Visibility == Visibility.Visible, this.buttonNullCustVoiceFilter.Visibility == Visibility.Visible, this.buttonNullCustTextFilter.Visibility == Visibility.Visible, this.buttonNullCustOptoutFilter.Visibility == Visibility.Visible, this.isCustEmailInactiveFilter, this.isCustVoiceInactiveFilter, this.isCustTextInactiveFilter, this.isCustOptOutFilter);
			// The same-day column is collapsed when proximity alerts are off, and nothing in this
			// method shows it again.
			if (!((App)Application.Current).ClientData.IsProximityAlertsEnabled)
			{
				this.dgtcSameDayAtr.Visibility = Visibility.Collapsed;
			}
		}
        /// <summary>
        /// Filters the loaded _LiveList locally, with no service call. It uses the second set of
        /// search boxes, _fundingSourceId2, and five null-filter buttons whose visibility marks a
        /// filter as active.
        /// </summary>
        private void FilterLiveCustomers()
        {
            var formFirstName = tbFirstName2.Text;
            var formLastName = tbLastName2.Text;
            var formPhone = tbHomePhone2.Text;
            var formClientCode = tbPolicy2.Text;

            var fundingSourceId = (_fundingSourceId2 == null) ? 0 : _fundingSourceId2.Value;

            // This is a placeholder header; every branch below overwrites it.
            lPCustomerGridHeader.Text = "0 Customers With Trips For ";

            // The filtered path runs if any text box has text, any null-filter button is visible,
            // or a funding source other than 0 is set. Otherwise the whole list is bound in its
            // loaded order.
            if (!(formFirstName.Equals(string.Empty) || formFirstName == null)
                || !(formLastName.Equals(string.Empty) || formLastName == null)
                || !(formPhone.Equals(string.Empty) || formPhone == null)
                || !(formClientCode.Equals(string.Empty) || formClientCode == null)
                || buttonNullEmailFilter.Visibility != Visibility.Collapsed
                || buttonNullTextFilter.Visibility != Visibility.Collapsed
                || buttonNullVoiceFilter.Visibility != Visibility.Collapsed
                || buttonNullOptoutFilter.Visibility != Visibility.Collapsed
                || buttonNullSentFilter.Visibility != Visibility.Collapsed
                || fundingSourceId != 0)
            {
                dgLiveCustomers.ItemsSource = null;
                // All filters must pass together. Each visible null filter keeps only customers
                // whose opt-out value for that channel is 0, whose IsOptOut is false, or, for the
                // sent filter, whose email, text and voice message counts are all 0.
                _FilteredLiveList.Clear();

                // Name and client-code matches are case-insensitive substring matches; phone is a
                // plain substring match. A customer with a blank field never matches a non-blank
                // filter on that field. Results are ordered by last name, then first name.
                foreach (var cust in _LiveList.Where(x => (string.IsNullOrWhiteSpace(formFirstName) || (!string.IsNullOrWhiteSpace(x.FirstName) && x.FirstName.ToUpper().Contains(formFirstName.ToUpper())))
                                                            && (string.IsNullOrWhiteSpace(formLastName) || (!string.IsNullOrWhiteSpace(x.LastName) && x.LastName.ToUpper().Contains(formLastName.ToUpper())))
                                                            && (string.IsNullOrWhiteSpace(formPhone) || (!string.IsNullOrWhiteSpace(x.HomePhone) && x.HomePhone.Contains(formPhone)))
                                                            && (string.IsNullOrWhiteSpace(formClientCode) || (!string.IsNullOrWhiteSpace(x.ClientCode) && x.ClientCode.ToUpper().Contains(formClientCode.ToUpper())))
                                                            && (fundingSourceId == 0 || x.FundingSourceId == fundingSourceId)
                                                            && (buttonNullEmailFilter.Visibility == Visibility.Collapsed || x.NotificationEmailOptout == 0)
                                                            && (buttonNullTextFilter.Visibility == Visibility.Collapsed || x.NotificationTextOptout == 0)
                                                            && (buttonNullVoiceFilter.Visibility == Visibility.Collapsed || x.NotificationVoiceOptout == 0)
                                                            && (buttonNullOptoutFilter.Visibility == Visibility.Collapsed || x.IsOptOut == false)
                                                            && (buttonNullSentFilter.Visibility == Visibility.Collapsed || (x.MessageEmailCount == 0 && x.MessageTextCount == 0 && x.MessageVoiceCount == 0)))
                                                            .OrderBy(x => x.LastName)
                                                            .ThenBy(x => x.FirstName))
                {
                    _FilteredLiveList.Add(cust);
                }
                // The grid is detached above before _FilteredLiveList is cleared and refilled, and
                // is attached again only here.
                dgLiveCustomers.ItemsSource = _FilteredLiveList;

                // An empty result hides the grid, shows a message in borderLiveCustomers, and
                // drops the count from the header.
                if (_FilteredLiveList.Count == 0)
                {
                    borderLiveCustomers.Visibility = Visibility.Visible;
                    lblLiveCustomers.Text = "No customers were found matching your filter selections.";
                    dgLiveCustomers.Visibility = Visibility.Collapsed;
                    lPCustomerGridHeader.Text = "Customers With Trips For ";
                }
                else
                {
                    borderLiveCustomers.Visibility = Visibility.Collapsed;
                    dgLiveCustomers.Visibility = Visibility.Visible;
                    lPCustomerGridHeader.Text = _FilteredLiveList.Count.ToString() + " Customers With Trips For ";
                }
            }
            else
            {
                // With no filter active, the grid is bound to _LiveList itself, not to a filtered
                // copy.
                dgLiveCustomers.ItemsSource = _LiveList;

                if (_LiveList.Count == 0)
                {
                    borderLiveCustomers.Visibility = Visibility.Visible;
                    // This message differs from the filtered case: an empty list here means there
                    // are no trips for the date, not that nothing matched.
                    lblLiveCustomers.Text = "There are no customer trips available for the selected date.";
                    dgLiveCustomers.Visibility = Visibility.Collapsed;
                    lPCustomerGridHeader.Text = "Customers With Trips For ";
                }
                else
                {
                    borderLiveCustomers.Visibility = Visibility.Collapsed;
                    dgLiveCustomers.Visibility = Visibility.Visible;
                    lPCustomerGridHeader.Text = _LiveList.Count.ToString() + " Customers With Trips For ";
                }

            }

            // This restores the Wait cursor that btnSearchLive_Click sets. The filtering above
            // runs synchronously, so the cursor can be reset at this point.
            this.Cursor = Cursors.Arrow;
        }
		private void dgCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only a single selection updates _curCust. Selecting several rows or clearing the
			// selection leaves the previous customer in place.
			if (this.dgCustomers.SelectedItems.Count == 1)
			{
				this._curCust = (Customer)this.dgCustomers.SelectedItems[0];
			}
		}
		private void cboSchFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Only a funding source with a nonzero id reveals the clear button; choosing id 0
				// leaves the button as it was.
				if (((FundingSource)this.cboSchFundingSource.SelectedItem).FundingSourceId != 0)
				{
					this.buttonNullSchFundingSource.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// An int? created with new int? always has a value, so any FundingSource selection
				// shows the clear button, including one with id 0. A null item throws before the
				// field changes.
				this._fundingSourceId = new int?(((FundingSource)this.cboFundingSource.SelectedItem).FundingSourceId);
				if (this._fundingSourceId != null)
				{
					this.buttonNullFundingSource.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		private void cboSpaceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// A null selected item throws into the empty catch, which keeps both the previous
				// _spaceTypeId and the button state.
				this._spaceTypeId = ((NSpaceType)this.cboSpaceType.SelectedItem).SpaceType;
				if (this._spaceTypeId != null)
				{
					this.buttonNullSpaceType.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		private void cboFundingSourceLive_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// This is the live-tab counterpart of cboFundingSource_SelectionChanged. It sets
				// _fundingSourceId2, which FilterLiveCustomers reads.
				this._fundingSourceId2 = new int?(((FundingSource)this.cboFundingSourceLive.SelectedItem).FundingSourceId);
				if (this._fundingSourceId2 != null)
				{
					this.buttonNullFundingSource2.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Sets prefixNotificationSettings and redraws the setup elements, and needs both a
		/// language and a template type. The Default type builds "D" plus the language code, so
		/// en-US gives "Den-US". Other types take the selected template's PrefixCode, and do
		/// nothing when no template is selected.
		/// </summary>
		private void SetPrefixCodeForNotificationTemplate()
		{
			if (this._templateLanguageSelected != null && this._selectedTemplateType != null)
			{
				if (this._selectedTemplateType.TemplateType.Equals("Default"))
				{
					this.prefixNotificationSettings = "D" + this._templateLanguageSelected.Code;
					this.initNoticationUIElements();
					return;
				}
				if (this._selectedTemplate != null)
				{
					this.prefixNotificationSettings = this._selectedTemplate.PrefixCode;
					this.initNoticationUIElements();
				}
			}
		}
		private void cboTemplateLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The previous language code is captured before the field is overwritten, so the
			// change test below can compare the old code with the new one.
			string text = (this._templateLanguageSelected != null) ? this._templateLanguageSelected.Code : string.Empty;
			this._templateLanguageSelected = (TwilioLanguageCodes)this.cboTemplateLanguage.SelectedItem;
			// The setup tabs appear only when both a language and a template type are chosen;
			// otherwise the blank placeholder border is shown.
			if (this._templateLanguageSelected != null && this._selectedTemplateType != null)
			{
				this.SetPrefixCodeForNotificationTemplate();
				this.tcNotificationSetup.Visibility = Visibility.Visible;
				this.borderBlankSetupArea.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.tcNotificationSetup.Visibility = Visibility.Collapsed;
				this.borderBlankSetupArea.Visibility = Visibility.Visible;
			}
			// The first pick, when there is no previous code, and a repeat of the same language
			// both stop here and leave the template fields as they are.
			if (string.IsNullOrEmpty(text) || text.Equals(this._templateLanguageSelected.Code))
			{
				return;
			}
			this._displayedTemplate = null;
			// A selected template in a different language no longer fits, so it is dropped along
			// with its clear and delete controls.
			if (this._selectedTemplate != null && !this._selectedTemplate.LanguageCode.Equals(this._templateLanguageSelected.Code))
			{
				this.buttonNullSelectedTemplate.Visibility = Visibility.Collapsed;
				this.clearSelectedTemplate.Visibility = Visibility.Collapsed;
				this.deleteSelectedTemplate.Visibility = Visibility.Collapsed;
				this._selectedTemplate = null;
				this.cboSavedTemplates.SelectedItem = null;
			}
			if (this._selectedTemplateType != null && this._selectedTemplateType.TemplateType.Equals("Default"))
			{
				// For the Default type, the name is taken from App.DictLanguages, looked up by the
				// language code; that code must be a key in the dictionary.
				this.txtTemplateName.Text = (this._selectedTemplateType.TemplateType.Equals("Default") ? ((App)Application.Current).DictLanguages[this._templateLanguageSelected.Code].LanguageSummary : string.Empty);
				this.txtTemplateDescription.Text = string.Empty;
				return;
			}
			if (this._selectedTemplateType != null && this._selectedTemplateType.TemplateType.Equals("Custom"))
			{
				// The Custom type hands the clearing to ClearTemplateData, rather than only
				// blanking the name and description.
				this.ClearTemplateData();
				return;
			}
			this.txtTemplateName.Text = string.Empty;
			this.txtTemplateDescription.Text = string.Empty;
		}
		private void cboTemplateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Captures the old type before overwriting it, in the same way the language handler
			// captures the old code.
			string text = (this._selectedTemplateType != null) ? this._selectedTemplateType.TemplateType : string.Empty;
			this._selectedTemplateType = (NotificationTemplateType)this.cboTemplateType.SelectedItem;
			if (this._templateLanguageSelected != null && this._selectedTemplateType != null)
			{
				this.SetPrefixCodeForNotificationTemplate();
				this.tcNotificationSetup.Visibility = Visibility.Visible;
				this.borderBlankSetupArea.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.tcNotificationSetup.Visibility = Visibility.Collapsed;
				this.borderBlankSetupArea.Visibility = Visibility.Visible;
			}
			if (this._selectedTemplateType != null)
			{
				// Custom templates show the name and description fields and hide both
				// proximity-alert tabs. Other types hide those fields and show the proximity tabs
				// only when the client has proximity alerts enabled; they never hide those tabs.
				if (this._selectedTemplateType.TemplateType.Equals("Custom"))
				{
					this.customTemplateNameDescription.Visibility = Visibility.Visible;
					this.tiProximityAlertText.Visibility = Visibility.Collapsed;
					this.tiProximityAlertVoice.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.customTemplateNameDescription.Visibility = Visibility.Collapsed;
					if (((App)Application.Current).ClientData.IsProximityAlertsEnabled)
					{
						this.tiProximityAlertVoice.Visibility = Visibility.Visible;
						this.tiProximityAlertText.Visibility = Visibility.Visible;
					}
				}
			}
			// The first pick and a repeat of the same type stop here, so the displayed template is
			// kept.
			if (string.IsNullOrEmpty(text) || text.Equals(this._selectedTemplateType.TemplateType))
			{
				return;
			}
			this._displayedTemplate = null;
			// A selected template of another type is dropped, and the prefix is worked out again
			// with no template selected.
			if (this._selectedTemplate != null && !this._selectedTemplate.TemplateType.Equals(this._selectedTemplateType.TemplateType))
			{
				this._selectedTemplate = null;
				this.cboSavedTemplates.SelectedItem = null;
				this.buttonNullSelectedTemplate.Visibility = Visibility.Collapsed;
				this.deleteSelectedTemplate.Visibility = Visibility.Collapsed;
				this.clearSelectedTemplate.Visibility = Visibility.Collapsed;
				this.SetPrefixCodeForNotificationTemplate();
			}
			if (this._templateLanguageSelected != null)
			{
				// A Default type gets "Default - " followed by the language summary; any other
				// type starts with a blank name.
				this.txtTemplateName.Text = (this._selectedTemplateType.TemplateType.Equals("Default") ? ("Default - " + ((App)Application.Current).DictLanguages[this._templateLanguageSelected.Code].LanguageSummary) : string.Empty);
				this.txtTemplateDescription.Text = string.Empty;
				return;
			}
			this.txtTemplateName.Text = string.Empty;
			this.txtTemplateDescription.Text = string.Empty;
		}
		private void cboLiveProcessingTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Any non-null template reveals the clear button. A null selection leaves the
				// button as it was.
				if ((NotificationTemplate)this.cboLiveProcessingSavedTemplates.SelectedItem != null)
				{
					this.buttonNullSelectedLiveTemplate.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		private void cboLivePreviewTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				NotificationTemplate notificationTemplate = (NotificationTemplate)this.cboPreviewSavedTemplates.SelectedItem;
				if (notificationTemplate != null)
				{
					this.buttonNullSelectedPreviewTemplate.Visibility = Visibility.Visible;
					// The preview panes are redrawn only when at least one customer trip is
					// selected, using the chosen template's prefix.
					if (this._selectedCustomerTrips.Count > 0)
					{
						this.UpdatePreviewPanes(notificationTemplate.PrefixCode);
					}
				}
			}
			catch
			{
			}
		}
		private void cboFacilityTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if ((NotificationTemplate)this.cboFacilitySavedTemplates.SelectedItem != null)
				{
					this.buttonNullSelectedFacilityTemplate.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}
		private void cboSavedTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// The saved template drives the rest of the setup: the language and type combos
				// are set to match it, and setting them raises their own handlers.
				this._selectedTemplate = (NotificationTemplate)this.cboSavedTemplates.SelectedItem;
				this._displayedTemplate = this._selectedTemplate;
				if (this._selectedTemplate != null)
				{
					this.buttonNullSelectedTemplate.Visibility = Visibility.Visible;
					this.clearSelectedTemplate.Visibility = Visibility.Visible;
					// Delete is hidden for a template whose prefix is "Den-US", the prefix that
					// the Default type gets for en-US.
					if (!this._selectedTemplate.PrefixCode.Equals("Den-US"))
					{
						this.buttonDeleteSelectedTemplate.Visibility = Visibility.Visible;
						this.deleteSelectedTemplate.Visibility = Visibility.Visible;
					}
					else
					{
						this.buttonDeleteSelectedTemplate.Visibility = Visibility.Collapsed;
						this.deleteSelectedTemplate.Visibility = Visibility.Collapsed;
					}
					// A language missing from the combo leaves the combo as it is, and one that
					// appears twice takes its first entry.
					TwilioLanguageCodes language = ((IEnumerable<TwilioLanguageCodes>)this.cboTemplateLanguage.ItemsSource).Where((TwilioLanguageCodes x) => x.Code == this._selectedTemplate.LanguageCode).FirstOrDefault<TwilioLanguageCodes>();
					if (language != null)
					{
						this.cboTemplateLanguage.SelectedItem = language;
					}
					NotificationTemplateType templateType = ((IEnumerable<NotificationTemplateType>)this.cboTemplateType.ItemsSource).Where((NotificationTemplateType x) => x.TemplateType == this._selectedTemplate.TemplateType).FirstOrDefault<NotificationTemplateType>();
					// Taking the template's type first lets the type handler see no change, so it
					// keeps the displayed template.
					this._selectedTemplateType = templateType;
					this.cboTemplateType.SelectedItem = templateType;
					// These assignments run after the combo handlers raised above, so they
					// override any prefix those handlers set. Custom templates use their own
					// PrefixCode. Default ones use an empty prefix for en-US and "D" plus the code
					// otherwise; for example, fr-FR gives "Dfr-FR".
					if (this._selectedTemplate.TemplateType.Equals("Custom"))
					{
						this.prefixNotificationSettings = this._selectedTemplate.PrefixCode;
						this.txtTemplateName.Text = this._selectedTemplate.Name;
						this.txtTemplateDescription.Text = this._selectedTemplate.Description;
						this.initNoticationUIElements();
					}
					else
					{
						this.txtTemplateName.Text = this._selectedTemplate.Name;
						this.txtTemplateDescription.Text = this._selectedTemplate.Description;
						if (this._selectedTemplate.LanguageCode.Equals("en-US"))
						{
							this.prefixNotificationSettings = "";
						}
						else
						{
							this.prefixNotificationSettings = "D" + this._selectedTemplate.LanguageCode;
						}
					}
				}
				else
				{
					// Clearing the selection hides only the delete controls; the visibility of the
					// clear buttons is not changed here.
					this.buttonDeleteSelectedTemplate.Visibility = Visibility.Collapsed;
					this.deleteSelectedTemplate.Visibility = Visibility.Collapsed;
				}
			}
			catch
			{
			}
		}
		private void cboSchTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Reads the same saved-template combo as cboSavedTemplates_SelectionChanged and
				// follows its steps, without the delete controls. The type combo is set only when
				// a matching type exists, and _selectedTemplateType is not assigned in advance, so
				// the type handler can see a change and clear _displayedTemplate.
				this._selectedTemplate = (NotificationTemplate)this.cboSavedTemplates.SelectedItem;
				this._displayedTemplate = this._selectedTemplate;
				if (this._selectedTemplate != null)
				{
					this.buttonNullSelectedTemplate.Visibility = Visibility.Visible;
					TwilioLanguageCodes language = ((IEnumerable<TwilioLanguageCodes>)this.cboTemplateLanguage.ItemsSource).Where((TwilioLanguageCodes x) => x.Code == this._selectedTemplate.LanguageCode).FirstOrDefault<TwilioLanguageCodes>();
					if (language != null)
					{
						this.cboTemplateLanguage.SelectedItem = language;
					}
					NotificationTemplateType templateType = ((IEnumerable<NotificationTemplateType>)this.cboTemplateType.ItemsSource).Where((NotificationTemplateType x) => x.TemplateType == this._selectedTemplate.TemplateType).FirstOrDefault<NotificationTemplateType>();
					if (templateType != null)
					{
						this.cboTemplateType.SelectedItem = templateType;
					}
					if (this._selectedTemplate.TemplateType.Equals("Custom"))
					{
						this.prefixNotificationSettings = this._selectedTemplate.PrefixCode;
						this.txtTemplateName.Text = this._selectedTemplate.Name;
						this.txtTemplateDescription.Text = this._selectedTemplate.Description;
						this.initNoticationUIElements();
					}
					else
					{
						this.txtTemplateName.Text = this._selectedTemplate.Name;
						this.txtTemplateDescription.Text = this._selectedTemplate.Description;
						if (this._selectedTemplate.LanguageCode.Equals("en-US"))
						{
							this.prefixNotificationSettings = "";
						}
						else
						{
							this.prefixNotificationSettings = "D" + this._selectedTemplate.LanguageCode;
						}
					}
				}
			}
			catch
			{
			}
		}
		private void btnRefresh_Click(object sender, RoutedEventArgs e)
		{
			// Reloads trips through BindTrips, without resetting any filters.
			this.BindTrips();
		}
		private void btnRefreshNotificatonResults_Click(object sender, RoutedEventArgs e)
		{
			// Clears the grid first, so rows from the last query are gone before
			// BindPriorDayNotify fills it again.
			this.dgNotificationResults.ItemsSource = null;
			this.BindPriorDayNotify();
		}
		private void btnRefreshLive_Click(object sender, RoutedEventArgs e)
		{
			// Empties both lists and resets the live filters through
			// resetAllFiltersLiveProcessingTab before reloading, so earlier filters are not
			// carried over to the new trips.
			this._LiveList.Clear();
			this._FilteredLiveList.Clear();
			this.resetAllFiltersLiveProcessingTab();
			this.dgLiveCustomers.ItemsSource = null;
			this.BindTripsLiveProcessing();
		}
		private void btnWillCall_MouseEnter(object sender, MouseEventArgs e)
		{
			// Shows the hand cursor while the pointer is over the will-call button; MouseLeave
			// sets it back to the arrow.
			base.Cursor = Cursors.Hand;
		}
		private void btnWillCall_MouseLeave(object sender, MouseEventArgs e)
		{
			base.Cursor = Cursors.Arrow;
		}
		private void btnSearch_Click(object sender, RoutedEventArgs e)
		{
			// Sets the Wait cursor before the query. BindCustomer1Grid sets it again and does not
			// restore it.
			base.Cursor = Cursors.Wait;
			this.BindCustomer1Grid();
		}
		private void btnSearchLive_Click(object sender, RoutedEventArgs e)
		{
			// FilterLiveCustomers resets the cursor to the arrow when it finishes.
			base.Cursor = Cursors.Wait;
			this.FilterLiveCustomers();
		}
	}
}
