/*
 * Composes a message for a set of runs, either typed or picked from the canned dispatch messages.
 * The canned list is fetched from the service, filtered to dispatch messages and cached on App, so
 * later windows bind to the cache without a call. Picking a canned message puts a copy in
 * DataContext, and Closing accepts only a message with text. The caller supplies SelectedRuns,
 * which is bound to the run grid at load and used by the select and deselect buttons.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.SVServiceReference;
using SVModel;
using CymeVel.Model;
using CymeVel.Tools;
using System.Collections.ObjectModel;

namespace CymeVel.PopupWindows
{
    public partial class OutgoingMDCMessage
    {
        #region properties
        public ObservableCollection<RunSelect> SelectedRuns { get; set; }
        #endregion

        public OutgoingMDCMessage()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += OutgoingMDCMessage_Loaded;
            Closing += OutgoingMDCMessage_Closing;
            Closed += OutgoingMDCMessage_Closed;
            // A blank dispatch message, so a typed message without a canned pick still has a
            // DataContext.
            DataContext = new MDCMessage
                              {
                                  IsBreakEnd = false,
                                  IsBreakStart = false,
                                  MaxBreakMinutes = 0,
                                  MessageId = 0,
                                  MessageText = string.Empty,
                                  MessageType = MDCMessage.Type.Dispatch
                              };
        }

        void OutgoingMDCMessage_Closed(object sender, EventArgs e)
        {
            
        }

        void OutgoingMDCMessage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MDCMessage message = (MDCMessage) DataContext;

            // Only an accepted close is checked. Text that is empty or only whitespace cancels the
            // close and keeps the window open.
            if (DialogResult != null && DialogResult.Value)
            {
                if (string.IsNullOrEmpty(message.MessageText) || string.IsNullOrWhiteSpace(message.MessageText))
                {
                    MessageBox.Show("A message is required.");
                    e.Cancel = true;
                }
            }
        }

        void OutgoingMDCMessage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // SelectedRuns is read once here, so it must be assigned before the window loads.
            _dataGridRunSelect.ItemsSource = SelectedRuns;

            // A null cache means no earlier load stored the list, and the wait cursor stays until
            // the reply arrives.
            if (((App) Application.Current).OutgoingMDCMessages == null)
            {
                this.Cursor = Cursors.Wait;
                Service1Client svc = ((App) Application.Current).GetSVServiceClient();
                svc.GetMDCMessagesCompleted += client_GetMDCMessagesCompleted;
                svc.GetMDCMessagesAsync(((App) Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
            }
            else
            {
               
                cboCannedMessages.ItemsSource = ((App) Application.Current).OutgoingMDCMessages;
            }
        }

        void client_GetMDCMessagesCompleted(object sender, GetMDCMessagesCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // On error the cache stays null, so the next window to load asks the service again.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // Only dispatch messages are kept, both in the combo box and in the App cache that
            // later windows share.
            cboCannedMessages.ItemsSource =
                ((App) Application.Current).OutgoingMDCMessages =
                e.Result.Where(x => x.MessageType == MDCMessage.Type.Dispatch).ToList();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboCannedMessages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MDCMessage selectedMessage = (MDCMessage) cboCannedMessages.SelectedItem;
            // A copy of the selected canned message becomes the DataContext, so editing the text
            // leaves the cached message unchanged.
            DataContext = new MDCMessage
                              {
                                  IsBreakEnd = selectedMessage.IsBreakEnd,
                                  IsBreakStart = selectedMessage.IsBreakStart,
                                  MaxBreakMinutes = selectedMessage.MaxBreakMinutes,
                                  MessageId = selectedMessage.MessageId,
                                  MessageText = selectedMessage.MessageText,
                                  MessageType = selectedMessage.MessageType
                              };
            // Break-start and break-end messages keep their canned text, and other messages stay
            // editable.
            _textBoxMsg.IsReadOnly = (selectedMessage.IsBreakStart || selectedMessage.IsBreakEnd);
        }

        private void btnSelectAllRun_Click(object sender, RoutedEventArgs e)
        {
            foreach(var selRun in this.SelectedRuns)
                selRun.Selected = true;
        }

        private void btnDeselectAllRun_Click(object sender, RoutedEventArgs e)
        {
            foreach (var selRun in this.SelectedRuns)
                selRun.Selected = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        { WindowAnimationTool.TintWindows(); }

        private void Window_Closed(object sender, EventArgs e)
        { WindowAnimationTool.UntintWindows(); }
    }
}
