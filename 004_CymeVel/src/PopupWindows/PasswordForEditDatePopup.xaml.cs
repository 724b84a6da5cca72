/*
 * Modal dialog that asks for a password before a date limit is changed: Show picks the prompt,
 * centres the dialog on its owner and returns the typed text.
 */
using System;
using System.Windows;

namespace CymeVel.PopupWindows
{
	public partial class PasswordForEditDatePopup : Window
	{
		public string InputText { get; private set; }

		public PasswordForEditDatePopup(string prompt)
		{
			InitializeComponent();
			PromptText.Text = prompt;
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			// An empty box closes the dialog the same way Cancel does, so Show returns null and
			// InputText stays unset.
			if (string.IsNullOrEmpty(InputTextBox.Text))
			{
				DialogResult = false;
				Close();
			}
			else
			{
				InputText = InputTextBox.Text;
				DialogResult = true;
				Close();
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		public static string Show(string prompt, Window owner)
		{
			string contactSupportText = string.Empty;
			// Only "to", in any letter case, gets the 90-day To Date wording; any other value gets
			// the 180-day From Date wording.
			if (prompt.ToUpper() == "TO")
			{
				contactSupportText = "To Date to a date outside of the last 90 days.";
			}
			else
			{
				contactSupportText = "From Date for a date further than the last 180 days.";
			}

			var passwordInputDialog = new PasswordForEditDatePopup($"A password is required to update the {contactSupportText}")
			{
				Owner = owner,
				WindowStartupLocation = WindowStartupLocation.CenterOwner
			};

			if (!passwordInputDialog.ShowDialog() == true)
				return null;

			return passwordInputDialog.InputText;
		}
	}
}
