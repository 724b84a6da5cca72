/*
 * Collects a new MDC message as either a dispatch or a driver message, with optional break-start
 * and break-end data. Loaded puts a blank MDCMessage in DataContext, and the radio handlers call
 * SetUI, which shows the break options only for dispatch messages and the minutes field only for
 * break start. OK copies the type and text into that object and sets DialogResult, and Closing
 * then blocks an accepted close until a break start has its minutes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Tools;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class NewMDCMessageChildWindow
    {
        public NewMDCMessageChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += NewMDCMessageChildWindow_Loaded;
            Closed += NewMDCMessageChildWindow_Closed;
            Closing += NewMDCMessageChildWindow_Closing;
        }

        /// <summary>
        /// Only an accepted close is checked, so Cancel always closes. Example: IsBreakStart true
        /// with MaxBreakMinutes null shows the message and sets e.Cancel, which keeps the window
        /// open.
        /// </summary>
        void NewMDCMessageChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MDCMessage message = (MDCMessage) DataContext;

            if (DialogResult != null && DialogResult.Value)
                if (message.IsBreakStart)
                    if (!message.MaxBreakMinutes.HasValue)
                    {
                        MessageBox.Show("Break Start requires max minutes");
                        e.Cancel = true;
                    }
        }

        void NewMDCMessageChildWindow_Closed(object sender, EventArgs e)
        {
            
        }

        private void NewMDCMessageChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window starts from an empty dispatch message with no break data each time it
            // loads.
            DataContext = new MDCMessage
            {
                MessageId = 0,
                MessageText = string.Empty,
                MessageType = MDCMessage.Type.Dispatch,
                IsBreakEnd = false,
                IsBreakStart = false,
                MaxBreakMinutes = null
            };

            radioDispatch.IsChecked = true;

        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            MDCMessage message = (MDCMessage)DataContext;

            // IsChecked is nullable, so a null counts as not checked and gives a Driver message.
            if (radioDispatch.IsChecked != null && radioDispatch.IsChecked.Value)
                message.MessageType = MDCMessage.Type.Dispatch;
            else
                message.MessageType = MDCMessage.Type.Driver;

            message.MessageText = textBoxMessageBox.Text;

            // Setting DialogResult closes the dialog and raises Closing, where the break-minute
            // check can still cancel it.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // DataContext stays null until the Loaded handler assigns a message, so the null check
            // lets this run earlier. Clearing MaxBreakMinutes drops a value entered for an earlier
            // choice.
            MDCMessage message = (MDCMessage)DataContext;

            if (message != null)
                message.MaxBreakMinutes = null;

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

        private void SetUI()
        {
            // The empty catch swallows any failure. For example, before Loaded the DataContext is
            // null, so the writes below would throw for a non-dispatch choice, and only the
            // visibility changes would stay applied.
            try
            {
                bool isDispatch = radioDispatch.IsChecked != null && radioDispatch.IsChecked.Value;
                borderBreak.Visibility = isDispatch ? Visibility.Visible : Visibility.Collapsed;

                bool isBreakStart = radioBreakStart.IsChecked != null && radioBreakStart.IsChecked.Value;
                stackPanelBreakMinutes.Visibility = isBreakStart ? Visibility.Visible : Visibility.Collapsed;

                MDCMessage message = (MDCMessage) DataContext;

                // Leaving dispatch clears all break data, so a driver message does not carry break
                // flags left from an earlier dispatch choice.
                if (!isDispatch)
                {
                    message.IsBreakStart = false;
                    message.IsBreakEnd = false;
                    message.MaxBreakMinutes = null;
                }
            }
            catch
            {
            }
        }

        private void radioBreakStart_Checked(object sender, RoutedEventArgs e)
        {
            SetUI();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        { WindowAnimationTool.TintWindows(); }

        private void Window_Closed(object sender, EventArgs e)
        { WindowAnimationTool.UntintWindows(); }
    }
}
