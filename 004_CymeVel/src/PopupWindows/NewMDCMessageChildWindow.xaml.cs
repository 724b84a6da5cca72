/*
 * Dialog that builds a new MDC message. On load it binds a fresh Dispatch-type MDCMessage as the
 * DataContext and checks the Dispatch radio. The radio handlers all go through SetUI, which shows
 * or hides the break panels and clears the message's break fields whenever Dispatch is not
 * checked. OK copies the chosen type and the text box into the message and sets DialogResult true.
 * Closing then keeps the window open if a break start has no max minutes. Window_Loaded and
 * Window_Closed call WindowAnimationTool to tint and untint windows.
 */
using System;


using System.Windows;
using System.Windows.Controls;
using SVModel;




namespace CymeVel.PopupWindows
{
	public partial class NewMDCMessageChildWindow : Window
	{







		public NewMDCMessageChildWindow()
		{
			this.InitializeComponent();
			this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			this.Loaded += new RoutedEventHandler(NewMDCMessageChildWindow_Loaded);
			this.Closed += new System.EventHandler(this.NewMDCMessageChildWindow_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(NewMDCMessageChildWindow_Closing);
		}

		/// <summary>
		/// Runs on every close attempt. Only an accepted close (DialogResult true) of a message
		/// with IsBreakStart set is checked, and a null MaxBreakMinutes cancels it so the user can
		/// fill it in.
		/// </summary>
		void NewMDCMessageChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MDCMessage thisMessage = (MDCMessage)this.DataContext;

			if (this.DialogResult != null)
			{
				if ((bool)this.DialogResult == true
					&& thisMessage.IsBreakStart == true)
				{
					if (thisMessage.MaxBreakMinutes == null)
					{
						MessageBox.Show("Break Start requires max minutes");
						e.Cancel = true;
					}
				}
			}
		}

		private void NewMDCMessageChildWindow_Closed(object sender, System.EventArgs e)
		{

		}

		private void NewMDCMessageChildWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// The DataContext is null until this runs, which is why RadioButton_Checked tests for
			// null and SetUI relies on its catch.
			this.DataContext = new MDCMessage()
			{
				MessageId = 0,
				MessageText = string.Empty,
				MessageType = MDCMessage.Type.Dispatch,
				IsBreakEnd = false,
				IsBreakStart = false,
				MaxBreakMinutes = null
			};
			// Checking Dispatch raises its Checked handler, so the break panels are brought in
			// line with the new message straight away.
			radioDispatch.IsChecked = true;
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			MDCMessage thisMessage = (MDCMessage)this.DataContext;
			// Any state other than Dispatch checked is saved as a Driver message.
			if (this.radioDispatch.IsChecked.Value) // radioDispatch
			{
				thisMessage.MessageType = MDCMessage.Type.Dispatch;
			}
			else
			{
				thisMessage.MessageType = MDCMessage.Type.Driver;
			}
			thisMessage.MessageText = this.textBoxMessageBox.Text;
			this.DialogResult = true;
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// Any check of this handler's radio drops a previously entered MaxBreakMinutes before the
		/// panels are refreshed.
		/// </summary>
		private void RadioButton_Checked(object sender, RoutedEventArgs e)
		{
			MDCMessage thisMessage = (MDCMessage)this.DataContext;
			if (thisMessage != null)
			{
				thisMessage.MaxBreakMinutes = null;
			}

			SetUI();
		}

		private void radioDispatch_Checked(object sender, RoutedEventArgs e)
		{
			SetUI();
		}

		private void radioDriver_Checked(object sender, RoutedEventArgs e)
		{
			SetUI();
		}

		private void radioDriver_Unchecked(object sender, RoutedEventArgs e)
		{
			SetUI();
		}

		private void radioDispatch_Unchecked(object sender, RoutedEventArgs e)
		{
			SetUI();
		}

		/// <summary>
		/// The break border is visible only while Dispatch is checked, and the minutes panel only
		/// while Break Start is checked. Leaving Dispatch resets IsBreakStart, IsBreakEnd and
		/// MaxBreakMinutes, so a Driver message never carries break data into the Closing check. If
		/// this runs before Loaded, the null DataContext throws at the first field write, and the
		/// empty catch absorbs it.
		/// </summary>
		private void SetUI()
		{
			try
			{
				bool isDispatch = (this.radioDispatch.IsChecked != null) && (bool)this.radioDispatch.IsChecked;
				this.borderBreak.Visibility = isDispatch ? Visibility.Visible : Visibility.Collapsed;
				bool isBreakStart = (this.radioBreakStart.IsChecked != null) && (bool)this.radioBreakStart.IsChecked;
				this.stackPanelBreakMinutes.Visibility = isBreakStart ? Visibility.Visible : Visibility.Collapsed;

				MDCMessage thisMessage = (MDCMessage)this.DataContext;
				if (isDispatch == false)
				{
					thisMessage.IsBreakStart = false;
					thisMessage.IsBreakEnd = false;
					thisMessage.MaxBreakMinutes = null;
				}
			}
			catch
			{ }
		}

		private void radioBreakStart_Checked(object sender, RoutedEventArgs e)
		{
			SetUI();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			CymeVel.Tools.WindowAnimationTool.TintWindows();
		}

		private void Window_Closed(object sender, System.EventArgs e)
		{
			CymeVel.Tools.WindowAnimationTool.UntintWindows();
		}

	}
}
