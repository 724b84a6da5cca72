/*
 * Handles the filter, selection and button events of the notification control. It filters the
 * in-memory live-processing customer list and keeps several combo selections in fields such as
 * _fundingSourceId, _fundingSourceId2 and _spaceTypeId. It keeps the template language, template
 * type and saved-template combos consistent and derives prefixNotificationSettings from them. It
 * sends the selected live customers to the report service asynchronously, and its clear buttons
 * reset selections. The template handlers share _selectedTemplate, _selectedTemplateType,
 * _templateLanguageSelected and _displayedTemplate. Because setting a combo's SelectedItem fires
 * that combo's handler, the order in which fields and combos are assigned matters throughout.
 */
namespace CymeVel.User_Controls
{
    using BingMapsRESTToolkit;
    using CymeVel.ReportService;
    using Microsoft.Maps.MapControl.WPF;
    using OxyPlot;
    using OxyPlot.Axes;
    using OxyPlot.Series;
    using SchAlgoLib.Model;
    using SVModel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.DataVisualization.Charting;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Color = System.Windows.Media.Color;
    using DataTable = System.Data.DataTable;
    using Location = Microsoft.Maps.MapControl.WPF.Location;

    public partial class NotificationUserControl : UserControl
    {
        #region FIlterLive
        /// <summary>
        /// Rebuilds the live customer grid from _LiveList using the text boxes, the funding source
        /// in _fundingSourceId2 and five toggle filters. A toggle filter counts as on whenever its
        /// clear button is not Collapsed. The method also restores the arrow cursor that
        /// btnSearchLive_Click set to Wait before calling it.
        /// </summary>
        private void FilterLiveCustomers()
        {
            var formFirstName = tbFirstName2.Text;
            var formLastName = tbLastName2.Text;
            var formPhone = tbHomePhone2.Text;
            var formClientCode = tbPolicy2.Text;

            // An unset funding source becomes 0, which the predicate below treats as "no
            // funding-source criterion".
            var fundingSourceId = (_fundingSourceId2 == null) ? 0 : _fundingSourceId2.Value;

            lPCustomerGridHeader.Text = "0 Customers With Trips For ";

            // The filtering branch runs when any box is non-empty, any toggle button is showing or
            // a funding source is chosen. Text that is only whitespace still enters this branch,
            // but the predicate ignores it, so the result is the whole list sorted by name.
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
                // The grid is detached while _FilteredLiveList is cleared and refilled, and it is
                // bound to the rebuilt list afterwards.
                dgLiveCustomers.ItemsSource = null;
                _FilteredLiveList.Clear();

                // Names and client code match as case-insensitive substrings, while phone matches
                // as a plain substring with no formatting removed. For example, "555" matches
                // "(555) 123-4567", but "5551234" does not. A customer whose field is blank fails
                // any criterion given for that field. The client-code criterion is skipped
                // whenever the application lists "ClientCode" among its disabled columns. The sent
                // toggle keeps only customers with zero email, text and voice messages. Matches
                // are ordered by last name, then first name.
                foreach (var cust in _LiveList.Where(x => (string.IsNullOrWhiteSpace(formFirstName) || (!string.IsNullOrWhiteSpace(x.FirstName) && x.FirstName.ToUpper().Contains(formFirstName.ToUpper())))
                                                            && (string.IsNullOrWhiteSpace(formLastName) || (!string.IsNullOrWhiteSpace(x.LastName) && x.LastName.ToUpper().Contains(formLastName.ToUpper())))
                                                            && (string.IsNullOrWhiteSpace(formPhone) || (!string.IsNullOrWhiteSpace(x.HomePhone) && x.HomePhone.Contains(formPhone)))
                                                            && (((App)System.Windows.Application.Current).DisabledColumnNames.Contains("ClientCode") || string.IsNullOrWhiteSpace(formClientCode) || (!string.IsNullOrWhiteSpace(x.ClientCode) && x.ClientCode.ToUpper().Contains(formClientCode.ToUpper())))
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
                dgLiveCustomers.ItemsSource = _FilteredLiveList;

                // An empty result hides the grid, shows the message border and drops the count
                // from the header.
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
                // With no criteria, the grid binds straight to _LiveList in its stored order, not
                // sorted, and _FilteredLiveList is left untouched.
                dgLiveCustomers.ItemsSource = _LiveList;

                if (_LiveList.Count == 0)
                {
                    borderLiveCustomers.Visibility = Visibility.Visible;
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

            this.Cursor = Cursors.Arrow;
        }
        #endregion

        #region EventHandlers
          /// <summary>
          /// Only a single-row selection updates _curCust. Selecting several rows, or clearing the
          /// selection, leaves the previous customer in place.
          /// </summary>
          private void dgCustomers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgCustomers.SelectedItems.Count == 1)
            {
                _curCust = (Customer)dgCustomers.SelectedItems[0];
            }
        }

        /// <summary>
        /// Shows the clear button only for a non-zero funding source id. When the selection is
        /// cleared, the cast of a null item throws inside the try and is swallowed, so the button
        /// is left as it was.
        /// </summary>
        private void cboSchFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (((FundingSource)cboSchFundingSource.SelectedItem).FundingSourceId != 0)
                { buttonNullSchFundingSource.Visibility = Visibility.Visible; }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A cleared selection throws before the assignment, so _fundingSourceId keeps its old
        /// value. buttonNullFundingSource_Click is what sets it back to null.
        /// </summary>
        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                _fundingSourceId = ((FundingSource)cboFundingSource.SelectedItem).FundingSourceId;
                if (_fundingSourceId != null)
                { buttonNullFundingSource.Visibility = Visibility.Visible; }
            }
            catch
            {
            }
        }

        /// <summary>
        /// As with the funding source, clearing the combo does not reset _spaceTypeId.
        /// buttonNullSpaceType_Click does that.
        /// </summary>
        private void cboSpaceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                _spaceTypeId = ((NSpaceType)cboSpaceType.SelectedItem).SpaceType;
                if (_spaceTypeId != null)
                { buttonNullSpaceType.Visibility = Visibility.Visible; }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the live-tab funding source that FilterLiveCustomers reads. The filter does not
        /// run here; the new value takes effect on the next live search.
        /// </summary>
        private void cboFundingSourceLive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                _fundingSourceId2 = ((FundingSource)cboFundingSourceLive.SelectedItem).FundingSourceId;
                if (_fundingSourceId2 != null)
                { buttonNullFundingSource2.Visibility = Visibility.Visible; }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs both a language and a template type. For the "Default" type the prefix is "D" plus
        /// the language code, so "es-MX" gives "Des-MX" and "en-US" gives "Den-US". For any other
        /// type the saved template's own prefix is used, but only if a template is selected.
        /// Otherwise the prefix and the setup UI stay as they were.
        /// </summary>
        private void SetPrefixCodeForNotificationTemplate()
        {
            if (_templateLanguageSelected != null && _selectedTemplateType != null)
            {
                if (_selectedTemplateType.TemplateType.Equals("Default"))
                {
                    prefixNotificationSettings = "D" + _templateLanguageSelected.Code;
                    initNoticationUIElements();
                }
                else if (_selectedTemplate != null)
                {
                    prefixNotificationSettings = _selectedTemplate.PrefixCode;
                    initNoticationUIElements();
                }
            }
        }

        private void cboTemplateLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The previous language code is captured before the field is overwritten, so the
            // change check below can compare old and new.
            var templateLanguage = _templateLanguageSelected != null ? _templateLanguageSelected.Code : string.Empty;
            _templateLanguageSelected = (TwilioLanguageCodes)cboTemplateLanguage.SelectedItem;

            // The setup tabs are shown only once both a language and a type are chosen. Otherwise
            // the blank placeholder area is shown.
            if (_templateLanguageSelected != null && _selectedTemplateType != null)
            {
                SetPrefixCodeForNotificationTemplate();

                tcNotificationSetup.Visibility = Visibility.Visible;
                borderBlankSetupArea.Visibility = Visibility.Collapsed;
            }
            else
            {
                tcNotificationSetup.Visibility = Visibility.Collapsed;
                borderBlankSetupArea.Visibility = Visibility.Visible;
            }

            // Runs only on a real change from one language to another, not on the first selection,
            // when the previous code is empty.
            if (!string.IsNullOrEmpty(templateLanguage) && !templateLanguage.Equals(_templateLanguageSelected.Code))
            {
                // The saved template is dropped only if it is in a different language. Its clear
                // and delete buttons are hidden, and the saved-template combo is set to null,
                // which fires that combo's handler.
                _displayedTemplate = null;
                if (_selectedTemplate != null && !_selectedTemplate.LanguageCode.Equals(_templateLanguageSelected.Code))
                {
                    buttonNullSelectedTemplate.Visibility = Visibility.Collapsed;
                    clearSelectedTemplate.Visibility = Visibility.Collapsed;
                    deleteSelectedTemplate.Visibility = Visibility.Collapsed;
                    _selectedTemplate = null;
                    cboSavedTemplates.SelectedItem = null;
                }

                // For the Default type, the name box shows the language's summary from
                // DictLanguages, looked up by code. The type handler instead writes "Default - "
                // in front of the summary.
                if (_selectedTemplateType != null && _selectedTemplateType.TemplateType.Equals("Default"))
                {
                    txtTemplateName.Text = _selectedTemplateType.TemplateType.Equals("Default") ? ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary : string.Empty;
                    txtTemplateDescription.Text = string.Empty;
                }
                else if (_selectedTemplateType != null && _selectedTemplateType.TemplateType.Equals("Custom"))
                {
                    ClearTemplateData();
                }
                else
                {
                    txtTemplateName.Text = string.Empty;
                    txtTemplateDescription.Text = string.Empty;
                }
            }
        }

      /// <summary>
      /// The previous type name is captured before the field is overwritten.
      /// cboSavedTemplates_SelectionChanged relies on this: it sets _selectedTemplateType before
      /// setting the combo, so this comparison sees no change.
      /// </summary>
      private void cboTemplateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var templateType = _selectedTemplateType != null ? _selectedTemplateType.TemplateType : string.Empty;

            _selectedTemplateType = (NotificationTemplateType)cboTemplateType.SelectedItem;

            if (_templateLanguageSelected != null && _selectedTemplateType != null)
            {
                SetPrefixCodeForNotificationTemplate();

                tcNotificationSetup.Visibility = Visibility.Visible;
                borderBlankSetupArea.Visibility = Visibility.Collapsed;
            }
            else
            {
                tcNotificationSetup.Visibility = Visibility.Collapsed;
                borderBlankSetupArea.Visibility = Visibility.Visible;
            }

            if(_selectedTemplateType != null)
            {
                // Custom templates let the user choose whether a response is required. Default
                // templates force it on and lock the checkbox. The proximity-alert tabs are shown
                // for Default templates only when the client has proximity alerts enabled.
                if(_selectedTemplateType.TemplateType.Equals("Custom"))
                {
                    checkBoxRequireResponse.IsEnabled = true;
                    customTemplateNameDescription.Visibility = Visibility.Visible;
                    tiProximityAlertText.Visibility = Visibility.Collapsed;
                    tiProximityAlertVoice.Visibility = Visibility.Collapsed;
                }
                else
                {
                    checkBoxRequireResponse.IsEnabled = false;
                    checkBoxRequireResponse.IsChecked = true;
                    customTemplateNameDescription.Visibility = Visibility.Collapsed;
                    if(((App)Application.Current).ClientData.IsProximityAlertsEnabled)
                    {
                        tiProximityAlertVoice.Visibility = Visibility.Visible;
                        tiProximityAlertText.Visibility = Visibility.Visible;
                    }
                }
            }

            // Runs only on a real change from one type to another.
            if (!string.IsNullOrEmpty(templateType) && !templateType.Equals(_selectedTemplateType.TemplateType))
            {
                _displayedTemplate = null;
                // A saved template of the old type is deselected. The prefix is then recomputed;
                // for Custom with no template selected, SetPrefixCodeForNotificationTemplate
                // leaves the prefix unchanged.
                if(_selectedTemplate != null && !_selectedTemplate.TemplateType.Equals(_selectedTemplateType.TemplateType))
                {
                    _selectedTemplate = null;
                    cboSavedTemplates.SelectedItem = null;
                    buttonNullSelectedTemplate.Visibility = Visibility.Collapsed;
                    deleteSelectedTemplate.Visibility = Visibility.Collapsed;
                    clearSelectedTemplate.Visibility = Visibility.Collapsed;
                    SetPrefixCodeForNotificationTemplate();
                }

        
             
                if(_templateLanguageSelected != null)
                {
                    // A Default type shows "Default - " plus the language summary, for example
                    // "Default - " followed by the entry stored for "en-US". A Custom type gets an
                    // empty name.
                    txtTemplateName.Text = _selectedTemplateType.TemplateType.Equals("Default") ? "Default - " + ((App)Application.Current).DictLanguages[_templateLanguageSelected.Code].LanguageSummary : string.Empty;
                    txtTemplateDescription.Text = string.Empty;
                }
                else
                {
                    txtTemplateName.Text = string.Empty;
                    txtTemplateDescription.Text = string.Empty;
                }
            }

        }

        /// <summary>
        /// Only shows the clear button. Clearing the selection is handled by
        /// buttonNullSelectedLiveTemplate_Click.
        /// </summary>
        private void cboLiveProcessingTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cboLiveProcessingSavedTemplates.SelectedItem != null)
                { buttonNullSelectedLiveTemplate.Visibility = Visibility.Visible; }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Refreshes the preview panes with the chosen template's prefix, but only when at least
        /// one customer trip is selected for preview.
        /// </summary>
        private void cboLivePreviewTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                NotificationTemplate selTemplate = (NotificationTemplate)cboPreviewSavedTemplates.SelectedItem;
                if ((selTemplate != null))
                {
                    buttonNullSelectedPreviewTemplate.Visibility = Visibility.Visible;
                    if (_selectedCustomerTrips.Count > 0)
                    { UpdatePreviewPanes(selTemplate.PrefixCode); }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void cboFacilityTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cboFacilitySavedTemplates.SelectedItem != null)
                { buttonNullSelectedFacilityTemplate.Visibility = Visibility.Visible; }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Selecting a saved template drives the language and type combos to match it. That in turn
        /// fires their SelectionChanged handlers, which can recompute the prefix, so the prefix is
        /// set again afterwards.
        /// </summary>
        private void cboSavedTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // _displayedTemplate follows the selection, including null when the combo is
                // cleared.
                _selectedTemplate = (NotificationTemplate)cboSavedTemplates.SelectedItem;
                _displayedTemplate = _selectedTemplate;
                if (_selectedTemplate != null)
                {
                    checkBoxRequireResponse.IsChecked = _selectedTemplate.IsResponseRequired;
                    buttonNullSelectedTemplate.Visibility = Visibility.Visible;
                    clearSelectedTemplate.Visibility = Visibility.Visible;

                    // The template with prefix "Den-US" is treated as the default and cannot be
                    // deleted, so its delete buttons are hidden.
                    if (!_selectedTemplate.PrefixCode.Equals("Den-US"))
                    {
                        buttonDeleteSelectedTemplate.Visibility = Visibility.Visible;
                        deleteSelectedTemplate.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        buttonDeleteSelectedTemplate.Visibility = Visibility.Collapsed;
                        deleteSelectedTemplate.Visibility = Visibility.Collapsed;
                    }

                    // A language missing from the combo leaves the combo as it is, and one that
                    // appears twice takes its first entry.
                    TwilioLanguageCodes language = ((IEnumerable<TwilioLanguageCodes>)cboTemplateLanguage.ItemsSource).Where(x => x.Code == _selectedTemplate.LanguageCode).FirstOrDefault();
                    if (language != null)
                    {
                        cboTemplateLanguage.SelectedItem = language;
                    }

                    NotificationTemplateType templateType = ((IEnumerable<NotificationTemplateType>)cboTemplateType.ItemsSource).Where(x => x.TemplateType == _selectedTemplate.TemplateType).FirstOrDefault();
                    // Taking the template's type first lets the type handler see no change, so it
                    // keeps the displayed template.
                    _selectedTemplateType = templateType;
                    cboTemplateType.SelectedItem = templateType;   

                    // A custom template uses its own prefix and reloads the setup UI from it.
                    if(_selectedTemplate.TemplateType.Equals("Custom"))
                    {
                        prefixNotificationSettings = _selectedTemplate.PrefixCode;
                        txtTemplateName.Text = _selectedTemplate.Name;
                        txtTemplateDescription.Text = _selectedTemplate.Description;
                        initNoticationUIElements();
                    }
                    else
                    {
                        // For default templates, en-US uses an empty prefix and other languages
                        // use "D" plus the code, so "fr-CA" gives "Dfr-CA". The setup UI is not
                        // reloaded here, so it keeps what the combo handlers above loaded. Those
                        // handlers would have loaded "Den-US" for en-US.
                        txtTemplateName.Text = _selectedTemplate.Name;
                        txtTemplateDescription.Text = _selectedTemplate.Description;
                        if (_selectedTemplate.LanguageCode.Equals("en-US"))
                        {
                            prefixNotificationSettings = "";
                        }
                        else
                        {
                            prefixNotificationSettings = "D"+ _selectedTemplate.LanguageCode; 
                        }

                    }
                }
                else
                {
                    // A cleared selection hides only the delete buttons. The clear buttons are
                    // hidden by the code that cleared the combo.
                    buttonDeleteSelectedTemplate.Visibility = Visibility.Collapsed;
                    deleteSelectedTemplate.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Despite its name, this handler reads cboSavedTemplates and not a schedule-specific
        /// combo. Apart from that, it does the same setup as the saved-template handler, minus the
        /// early type assignment and the delete buttons.
        /// </summary>
        private void cboSchTemplate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                _selectedTemplate = (NotificationTemplate)cboSavedTemplates.SelectedItem;
                _displayedTemplate = _selectedTemplate;
                if (_selectedTemplate != null)
                {
                    checkBoxRequireResponse.IsChecked = _selectedTemplate.IsResponseRequired;
                    buttonNullSelectedTemplate.Visibility = Visibility.Visible;


                    TwilioLanguageCodes language = ((IEnumerable<TwilioLanguageCodes>)cboTemplateLanguage.ItemsSource).Where(x => x.Code == _selectedTemplate.LanguageCode).FirstOrDefault();
                    if (language != null)
                    {
                        cboTemplateLanguage.SelectedItem = language;
                    }

                    NotificationTemplateType templateType = ((IEnumerable<NotificationTemplateType>)cboTemplateType.ItemsSource).Where(x => x.TemplateType == _selectedTemplate.TemplateType).FirstOrDefault();
                    // Unlike the saved-template handler, a type that is not found leaves the type
                    // combo as it is, and _selectedTemplateType is not assigned here. The type
                    // handler updates it, and may clear _displayedTemplate if the type differs.
                    if (templateType != null)
                    {
                        cboTemplateType.SelectedItem = templateType;
                    }

                    if (_selectedTemplate.TemplateType.Equals("Custom"))
                    {
                        prefixNotificationSettings = _selectedTemplate.PrefixCode;
                        txtTemplateName.Text = _selectedTemplate.Name;
                        txtTemplateDescription.Text = _selectedTemplate.Description;
                        initNoticationUIElements();
                    }
                    else
                    {
                        txtTemplateName.Text = _selectedTemplate.Name;
                        txtTemplateDescription.Text = _selectedTemplate.Description;
                        if (_selectedTemplate.LanguageCode.Equals("en-US"))
                        {
                            prefixNotificationSettings = "";
                        }
                        else
                        {
                            prefixNotificationSettings = "D" + _selectedTemplate.LanguageCode;
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }




        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            BindTrips();
        }

        private void btnRefreshNotificatonResults_Click(object sender, RoutedEventArgs e)
        {
            // The results grid is emptied before rebinding, so stale rows are not shown while the
            // reload runs.
            dgNotificationResults.ItemsSource = null;
            BindPriorDayNotify();
        }

        private void btnRefreshLive_Click(object sender, RoutedEventArgs e)
        {
            // Both customer lists are emptied and every live filter is reset before reloading, so
            // the reload starts with no criteria applied.
            _LiveList.Clear();
            _FilteredLiveList.Clear();
            resetAllFiltersLiveProcessingTab();
            dgLiveCustomers.ItemsSource = null;
            BindTripsLiveProcessing();
        }

        private void btnWillCall_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void btnWillCall_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set before the customer grid is rebound.
            this.Cursor = Cursors.Wait;
            BindCustomer1Grid();
        }


        private void btnSearchLive_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // FilterLiveCustomers sets the cursor back to the arrow when it finishes.
            FilterLiveCustomers();
        }

        #region History
        private void btnSearchHistory_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            // "Show all" takes precedence over the date range. Otherwise both dates must be
            // picked, or the user is told to pick them.
            if (checkBoxShowAllHistory.IsChecked == true)
            {
                BindNotificationHistory();
            }
            else if (datePickFromDateHistory.SelectedDate != null && datePickToDateHistory.SelectedDate != null)
            {
                BindNotificationHistoryByDate();
            }
            else
                MessageBox.Show("Enter from date and to date or use show all checked");

        }



        #endregion

        private void buttonProcessNotification_Click(object sender, RoutedEventArgs e)
        {
            String prefixCode = "Default";

            //Disable button to block rapid clicking
            buttonProcessNotification.IsEnabled = false;

            // The process button is re-enabled on every exit path, including right after the
            // asynchronous request is started rather than when it completes.
            if (dgLiveCustomers.SelectedItems == null || dgLiveCustomers.SelectedItems.Count == 0)
            {
                MessageBox.Show("No Customers are selected.");
                buttonProcessNotification.IsEnabled = true;
                return;
            }
            else
            {
                // "Default" is sent when the default-template box is checked or no saved template
                // is selected. Otherwise the selected template's prefix is sent.
                if (checkBoxUseDefaultTemplate.IsChecked.Value)
                {
                    prefixCode = "Default";
                }
                else
                {
                    var selectedTemplateSetting = (NotificationTemplate)cboLiveProcessingSavedTemplates.SelectedItem;
                    if (selectedTemplateSetting != null)
                    {
                        if (selectedTemplateSetting.PrefixCode.Equals("Den-US"))
                        { prefixCode = selectedTemplateSetting.PrefixCode; }
                        else
                        { prefixCode = selectedTemplateSetting.PrefixCode; }
                    }
                    else
                    {
                        prefixCode = "Default";
                    }
                }

                //Determine which notification processing to perform.
                processNotifications ProcessToPerform = processNotifications.Email;

                // The radio buttons are checked in the order Email, Text, Voice, All. If none is
                // checked, Email is used.
                if (radioNotificationProcessEmail.IsChecked == true)
                    ProcessToPerform = processNotifications.Email;
                else if (radioNotificatioProcessText.IsChecked == true)
                    ProcessToPerform = processNotifications.SMS;
                else if (radioNotificatioProcessVoice.IsChecked == true)
                    ProcessToPerform = processNotifications.Voice;
                else if (radioNotificatioProcessAll.IsChecked == true)
                    ProcessToPerform = processNotifications.All;

                List<int> customerToProcess = new List<int>();
                List<string> customerSummary = new List<string>();
                string confirmationMessage = "Process " + ProcessToPerform.ToString() + " notifications.";

                // Every selected row adds its customer id, which is sent to the service, and its
                // name summary, which is used only in the confirmation text.
                foreach (NotificationLiveProcessView row in dgLiveCustomers.SelectedItems)
                {
                    customerSummary.Add(row.NameSummary);
                    customerToProcess.Add(row.CustomerId);
                }

                // Names are listed, sorted alphabetically, only when fewer than 25 customers are
                // selected. With 24 selected the names appear; with 25 only the count in the
                // dialog title remains.
                if (customerSummary.Count < 25)
                {
                    confirmationMessage = confirmationMessage + "\n\n---------------- SELECTED CUSTOMERS ----------------\n";
                    customerSummary = customerSummary.OrderBy(o => o).ToList();

                    foreach (string id in customerSummary)
                    { confirmationMessage = confirmationMessage + id + "\n"; }
                }

                if (customerToProcess.Count > 0)
                    if (MessageBox.Show(confirmationMessage, "Confirm Operation (" + customerToProcess.Count.ToString() + ")", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        buttonProcessNotification.IsEnabled = true;
                        return;
                    }

                // The request carries the WCF token, the client id, the live date, the customer
                // ids, the channel name and the prefix. The user's email identifies the sender,
                // with NameSummary used when the email is empty. The completion handler is
                // attached to the client obtained for this call.
                ReportingServiceClient report = ((App)Application.Current).GetReportServiceClient();
                report.ProcessNextDayNotificationsByCustomersCompleted += new EventHandler<ProcessNextDayNotificationsByCustomersCompletedEventArgs>(report_ProcessNotificationsByCustomerCompleted);
                report.ProcessNextDayNotificationsByCustomersAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, datePickForLiveCustomers.SelectedDate.Value, customerToProcess.ToObservableCollection(), ProcessToPerform.ToString(), string.IsNullOrEmpty(((App)Application.Current).User.Email) ? ((App)Application.Current).User.NameSummary : ((App)Application.Current).User.Email, prefixCode);
                this.Cursor = Cursors.Wait;
                buttonProcessNotification.IsEnabled = true;
            }
        }
        #endregion

        #region PickDateChanged
        private void datePickTrips_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the trips date reloads the trips immediately.
            BindTrips();
        }

        private void datePickForLiveCustomers_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The wait cursor is set before the live trips are reloaded for the newly picked date.
            this.Cursor = Cursors.Wait;
            BindTripsLiveProcessing();
        }

        private void datePickForFacilityEmailCustomers_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion

        #region Nulls

        private void buttonNullFundingSource_Click(object sender, RoutedEventArgs e)
        {
            // The field is cleared here because the combo's handler throws on a null item and
            // swallows the error, so it cannot reset _fundingSourceId itself.
            _fundingSourceId = null;
            cboFundingSource.SelectedItem = null;
            buttonNullFundingSource.Visibility = Visibility.Collapsed;
        }

        private void buttonNullSchFundingSource_Click(object sender, RoutedEventArgs e)
        {
            // This only hides the button and clears the combo. No field holds this funding source
            // in the code shown.
            buttonNullSchFundingSource.Visibility = Visibility.Collapsed;
            cboSchFundingSource.SelectedItem = null;
        }

        private void buttonNullSelectedLiveTemplate_Click(object sender, RoutedEventArgs e)
        {
            cboLiveProcessingSavedTemplates.SelectedItem = null;
            buttonNullSelectedLiveTemplate.Visibility = Visibility.Collapsed;
        }

        private void buttonNullSelectedScheduledNotification_Click(object sender, RoutedEventArgs e)
        {
            // Returns the schedule form to its blank state: all channels unchecked, no dates, no
            // expiry and daily scheduling checked.
            dgNotificationSavedSchedule.SelectedItem = null;
            buttonNullSelectedScheduledNotification.Visibility = Visibility.Collapsed;
            buttonNullSchFundingSource.Visibility = Visibility.Collapsed;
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
            buttonNullSelectedPreviewTemplate.Visibility = Visibility.Collapsed;
        }
        private void buttonNullSelectedTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The fields are nulled before the combos are cleared. The language and type handlers
            // fired by those assignments then see an empty previous value and skip their change
            // branches.
            _selectedTemplate = null;
            _selectedTemplateType = null;
            _templateLanguageSelected = null;
            cboSavedTemplates.SelectedItem = null;
            buttonNullSelectedTemplate.Visibility = Visibility.Collapsed;
            clearSelectedTemplate.Visibility = Visibility.Collapsed;
            deleteSelectedTemplate.Visibility = Visibility.Collapsed;
            buttonDeleteSelectedTemplate.Visibility = Visibility.Collapsed;
            txtTemplateName.Text = string.Empty;
            txtTemplateDescription.Text = string.Empty;
            cboTemplateType.SelectedItem = null;
            cboTemplateLanguage.SelectedItem = null;

            // The setup tabs are hidden explicitly after both combos are cleared.
            tcNotificationSetup.Visibility = Visibility.Collapsed;
            borderBlankSetupArea.Visibility = Visibility.Visible;
        }

        private void buttonDeleteSelectedTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the selected template along with any scheduled notifications that use this template will also be deleted?", "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                buttonProcessNotification.IsEnabled = true;
                return;
            }
            this.Cursor = Cursors.Wait;
            // The template with prefix "Den-US" is refused. Any other template is deleted
            // asynchronously by its prefix, and completedDeletingNotificationTemplate handles the
            // result.
            if (!_selectedTemplate.PrefixCode.Equals("Den-US"))
            {
                var report = ((App)Application.Current).GetReportServiceClient();
                report.DeleteNotificationTemplateCompleted += new EventHandler<DeleteNotificationTemplateCompletedEventArgs>(completedDeletingNotificationTemplate);
                report.DeleteNotificationTemplateAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _selectedTemplate.PrefixCode);
            }
            else
            {
                //cannot delete default template
                MessageBox.Show("Unable to delete the default template");
                this.Cursor = Cursors.Arrow;
            }
        }

        private void buttonNullSpaceType_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the field here is needed because cboSpaceType_SelectionChanged throws on a
            // null item and never resets it.
            _spaceTypeId = null;
            cboSpaceType.SelectedItem = null;
            buttonNullSpaceType.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
