/*
 * Handles user interaction for the notification settings control: it reports the outcome of
 * sending scheduled notifications, manages an optional trip-date range, edits the proximity voice
 * and text bodies, and inserts the short-URL field token into a template. Insertion targets come
 * from two shared fields, activeTemplateTab and currentActiveField, which pick the tab and then
 * the text box. The selected dates are kept in the fromDate and toDate fields, and the to-date
 * picker is moved whenever a from date is chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CymeVel.ReportService;


namespace CymeVel.User_Controls
{
	/// <summary>
	/// Interaction logic for NotificationUserControl.xaml
	/// </summary>
	public partial class NotificationUserControl_orig : UserControl
	{
        /// <summary>
        /// Runs when the asynchronous send of scheduled notifications completes; a true Result
        /// shows a success box, otherwise the service's errorMsg follows the failure text on a new
        /// line.
        /// </summary>
        private void TestNotificaitonSchProxy_SendScheduledNotificationsCompleted(object sender, SendScheduledNotificationsCompletedEventArgs e)
        {
			if(e.Result)
            {
				MessageBox.Show("Sent scheduled notification success!");
            }
			else
            {
				MessageBox.Show("Sent scheduled notification failed!" + Environment.NewLine + e.errorMsg);
            }
        }

        #region VOICE FLAGS

        
        /// <summary>
        /// Checking or unchecking the filter only toggles whether the date panels can be edited;
        /// fromDate and toDate keep whatever values they already hold.
        /// </summary>
        private void chkFilterByTripDateRange_Checked(object sender, RoutedEventArgs e)
		{
			fromDatePanel.IsEnabled = true;
			toDatePanel.IsEnabled = true;
		}

		private void chkFilterByTripDateRange_Unchecked(object sender, RoutedEventArgs e)
		{
			fromDatePanel.IsEnabled = false;
			toDatePanel.IsEnabled = false;
		}

		/// <summary>
		/// A clearing of the from date leaves both fields unchanged. Otherwise the range defaults
		/// to one week: picking day 1 gives toDate day 8. Assigning dpToDate.SelectedDate raises
		/// that picker's SelectedDateChanged, which stores the same value into toDate again.
		/// </summary>
		private void dpFromDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			if(dpFromDate.SelectedDate.HasValue)
            {
				fromDate = dpFromDate.SelectedDate.Value;
				toDate = fromDate.AddDays(7);

				dpToDate.SelectedDate = toDate;
            }
		}

		private void dpToDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			if (dpToDate.SelectedDate.HasValue)
			{
				toDate = dpToDate.SelectedDate.Value;
			}
		}

        #endregion

        #region EVENT-PROXIMITY VOICE MESSAGE BODY

        private void btnNoteProximityClearVoiceBody_Click(object sender, RoutedEventArgs e)
		{
			txtNoteProximityPhoneCall.Text = string.Empty;
		}

		/// <summary>
		/// The braced names are placeholders left in the text as written; the proximity text body
		/// loads the identical template.
		/// </summary>
		private void btnNoteProximityVoiceBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
		{
			txtNoteProximityPhoneCall.Text = "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
		}

        #endregion

        #region SETUP NOTIFICATION ADD SHORT URL COMMAND

        /// <summary>
        /// Chooses where the short-URL token goes from the active template tab. Both voice tabs
        /// refuse with a message, and any unlisted tab does nothing.
        /// </summary>
        private void btnNoteShortUrl_Click(object sender, RoutedEventArgs e)
		{
			switch (activeTemplateTab)
			{
				case setupNotificationTab.EmailTab:
					{
						AddShortUrlToEmailTab();
						break;
					}
				case setupNotificationTab.FacilityTab:
					{
						AddShortUrlToFacilityTab();
						break;
					}
				case setupNotificationTab.VoiceTab:
					{
						MessageBox.Show("The short URL is not available for voice notifications", "Not Available",
							MessageBoxButton.OK);
						break;
					}
				case setupNotificationTab.TextTab:
					{
						// The token is inserted at the caret (SelectionStart) ahead of any
						// selected text, so a selection is kept rather than replaced.
						txtNoteTextMsgBody.Text =
							txtNoteTextMsgBody.Text.Insert(txtNoteTextMsgBody.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				case setupNotificationTab.ProximityVoiceTab:
					{
						MessageBox.Show("The short URL is not available for voice notifications", "Not Available",
							MessageBoxButton.OK);
						break;
					}
				case setupNotificationTab.ProximityTextTab:
					{
						txtNoteProximityTextMsgBody.Text =
							txtNoteProximityTextMsgBody.Text.Insert(txtNoteProximityTextMsgBody.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Email tab has two candidate boxes, so the currently active field decides between subject
		/// and body; any other field value inserts nothing.
		/// </summary>
		private void AddShortUrlToEmailTab()
		{
			switch (currentActiveField)
			{
				case activeField.SubjectFieldIsActive:
					{
						txtNoteEmailSubject.Text = txtNoteEmailSubject.Text.Insert(txtNoteEmailSubject.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				case activeField.EmailBodyIsActive:
					{
						txtNoteEmailBody.Text = txtNoteEmailBody.Text.Insert(txtNoteEmailBody.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Same choice as for the email tab, but matched against the facility subject and body
		/// field values.
		/// </summary>
		private void AddShortUrlToFacilityTab()
		{
			switch (currentActiveField)
			{
				case activeField.FacilitySubjectFieldIsActive:
					{
						txtNoteFacilityEmailSubject.Text = txtNoteFacilityEmailSubject.Text.Insert(txtNoteFacilityEmailSubject.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				case activeField.FacilityEmailBodyIsActive:
					{
						txtNoteFacilityEmailBody.Text = txtNoteFacilityEmailBody.Text.Insert(txtNoteFacilityEmailBody.SelectionStart,
													FieldText(notificationFields.ShortUrl));
						break;
					}
				default:
					{
						break;
					}
			}
		}

        #endregion

        #region EVENT-PROXIMITY TEXT MESSAGE BODY

        private void btnNoteProximityClearTextBody_Click(object sender, RoutedEventArgs e)
		{
			txtNoteProximityTextMsgBody.Text = string.Empty;
		}

		private void btnNoteProximityTextBodyLoadDefaultText_Click(object sender, RoutedEventArgs e)
		{
			txtNoteProximityTextMsgBody.Text = "Hello, this is {CompanyName}. This message is to remind you that you have transportation scheduled for {PickupDateTime}. If you have any questions regarding your transportation services, please contact us at {CompanyPhone}.";
		}

		/// <summary>
		/// Shared by the proximity body boxes; only the text-message box updates the counter, by
		/// name. The count is the string's length, so 200 characters shows "Text Message
		/// (200/1600)".
		/// </summary>
		private void ProximityNotificationBody_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			string notifyBodyName = (sender as Xceed.Wpf.Toolkit.WatermarkTextBox).Name;
			if (notifyBodyName.Equals("txtNoteProximityTextMsgBody"))
			{
				int countCharacters = txtNoteProximityTextMsgBody.Text.Length;
				lblNoteProximityTextMessage.Text = $"Text Message ({countCharacters}/1600)";
			}
		}

        /// <summary>
        /// Builds a help dialog from four paragraphs about segment-based charging, separated by
        /// blank lines, with a question icon and only an OK button.
        /// </summary>
        private void btnTextSegments_Click(object sender, RoutedEventArgs e)
        {
			var p1 =
				"Text messages are charged based on the number of segments that a message needs in order to be sent.  For messages without special characters using standard text characters, this is generally 160 characters per segment.";

			var p2 =
				"If your messages are being sent in a language that uses special characters such as ñ, à, and ö, this requires the text message to be sent with a different type of encoding which reduces the maximum number of characters for a segment to 70.";

			var p3 = 
				"Please note that you can go to the GalbeVan.com reports section and review your notification usage (https://app.galbevan.com/#/atrUsage) to determine how much your messages are costing you throughout the month.";

			var p4 =
				"If you would like to read more about how segments are calculated, this article (https://www.twilio.com/blog/2017/03/what-the-heck-is-a-segment.html)  will fully explain how a message is broken down into multiple segments.";

			MessageBox.Show($"{p1}\r\n\r\n{p2}\r\n\r\n{p3}\r\n\r\n{p4}", "Text Segments Defined",
				MessageBoxButton.OK, MessageBoxImage.Question);
        }

        #endregion

    }
}
