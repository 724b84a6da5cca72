/*
 * Panel for one SchRun, held in DataContext, that lists the run's driver messages in a grid. The
 * user can acknowledge them one at a time or all at once, or open the run or its messages through
 * the Dispatch1 view in DispatchView. OnAcknowlegeMessage tells the owner the panel is done. It is
 * raised when no driver messages remain, when the acknowledge-all call completes, or on dismiss.
 * The grid is rebound at load and whenever the run reports a PendingMessages change.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CymeVel.Model;
using SVModel;

namespace CymeVel.User_Controls
{
    public partial class DriverMessageUserControl : UserControl
    {
        public delegate void AcknowlegeMessage(object sender);
        /// <summary>
        /// Every raise passes this control as the sender.
        /// </summary>
        public event AcknowlegeMessage OnAcknowlegeMessage;
        /// <summary>
        /// The owner must set this before any row, run or message action is clicked, since each of
        /// those handlers calls into it.
        /// </summary>
        public Views.Dispatch1 DispatchView;

        public DriverMessageUserControl()
        {
            InitializeComponent();
            this.Loaded += DriverMessageUserControl_Loaded;
        }

        private void DriverMessageUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((SchRun)this.DataContext).PropertyChanged += myRun_PropertyChanged;
            this.BindMessages();
        }

        private void BindMessages()
        {
            SchRun myRun = (SchRun)this.DataContext;

            // The assignment is queued on the grid's dispatcher rather than run inline, so it
            // happens after the current handler has returned.
            this.dgIncomingMessages.Dispatcher.BeginInvoke((Action)(() =>
            {
                // Only messages from the driver are listed; the grid gets a new collection each time, so
                // later list edits need another rebind.
                this.dgIncomingMessages.ItemsSource = myRun.PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver).ToObservableCollection();
            }));
        }

        private void myRun_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PendingMessages")
            {
                // Raised before the rebind, so the listener sees the run with no driver messages
                // left.
                if(((SchRun)this.DataContext).PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver).Count() == 0)
                    this.OnAcknowlegeMessage?.Invoke(this);
                this.BindMessages();
            }
        }

        private void btnAckMessage_Click(object sender, RoutedEventArgs e)
        {
            SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;
            CymeVel.SVServiceReference.Service1Client client = ((CymeVel.App)Application.Current).GetSVServiceClient();
            schrun.PendingMessages.Clear();
            schrun.HasPendingMessages = false;
            // The run's messages are already cleared locally before this server call. The
            // completion handler restores the cursor and raises OnAcknowlegeMessage. A handler is
            // added on each click to whatever client GetSVServiceClient returns.
            client.AcknowlegeUnAcknowlegeForRunCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_AcknowlegeUnAcknowlegeForRunCompleted);
            client.AcknowlegeUnAcknowlegeForRunAsync(((CymeVel.App)Application.Current).WCFToken, ((CymeVel.App)Application.Current).User.SVClientId, schrun.RunId, ((CymeVel.App)Application.Current).User.Email);
            Cursor = Cursors.Wait;
        }

        void client_AcknowlegeUnAcknowlegeForRunCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            this.OnAcknowlegeMessage?.Invoke(this);
        }

        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            this.OnAcknowlegeMessage?.Invoke(this);
        }

        private void btnAckMessage_Click_1(object sender, RoutedEventArgs e)
        {
            // Each grid row's button has that row's message as its DataContext, which identifies
            // the message to acknowledge.
            MDCDispatchMessage messageAcknowlaged = (MDCDispatchMessage)((Button)sender).DataContext;
            SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;

            this.DispatchView.AckMessage(messageAcknowlaged, schrun);
            // Only the first pending message with a matching DispatchMessageId is removed.
            // Example: with pending [driver 7, dispatch 8], acknowledging 7 leaves [8], no driver
            // message remains, and the event is raised.
            for(int i = 0; i <  schrun.PendingMessages.Count; i++)
            {
                if (schrun.PendingMessages[i].DispatchMessageId == messageAcknowlaged.DispatchMessageId)
                {
                    schrun.PendingMessages.RemoveAt(i);
                    break;
                }
            }

            // Only messages from the driver keep the panel open.
            if (((SchRun)this.DataContext).PendingMessages.Where(x => x.MessageType == MDCMessage.Type.Driver).Count() == 0)
            {
                this.OnAcknowlegeMessage?.Invoke(this);
            }
        }

        private void messageButton_Click(object sender, RoutedEventArgs e)
        {
            SchRun selectedRun = (CymeVel.Model.SchRun)this.DataContext;
            this.DispatchView.ShowMessageDialog(selectedRun);
        }

        private void btnMessages_Click(object sender, RoutedEventArgs e)
        {
            this.DispatchView.DisplayMessages((CymeVel.Model.SchRun)this.DataContext);
        }

        private void btnDisplayRun_Click(object sender, RoutedEventArgs e)
        {
            this.DispatchView.DisplayRun((CymeVel.Model.SchRun)this.DataContext);
        }

        /// <summary>
        /// The hand cursor and underline make the run and message text blocks behave like links;
        /// leaving restores the arrow cursor and removes the underline.
        /// </summary>
        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }

        /// <summary>
        /// Clicking the message text or the run text does the same as btnMessages_Click or
        /// btnDisplayRun_Click.
        /// </summary>
        private void TextBlockMsg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.DispatchView.DisplayMessages((CymeVel.Model.SchRun)this.DataContext);
        }

        private void TextBlockRun_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.DispatchView.DisplayRun((CymeVel.Model.SchRun)this.DataContext);
        }
    }
}
