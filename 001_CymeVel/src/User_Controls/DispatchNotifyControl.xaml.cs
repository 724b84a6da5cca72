/*
 * Animates a notification for the SchRun in DataContext while the run has pending messages, using
 * the looping Storyboard1 resource, and lets the user clear those messages. SetBorderBackGround
 * runs at load and on each property change of the run. If messages exist and the animation is
 * stopped, it builds the pending-messages tooltip and starts the animation. If no messages remain,
 * it stops a running animation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class DispatchNotifyControl : UserControl
    {
        private Storyboard Storyboard1;
        public DispatchNotifyControl()
        {
            InitializeComponent();
            // The resource must exist, because the lines below use it at once.
            Storyboard1 = (Storyboard)TryFindResource("Storyboard1");
            Storyboard1.AutoReverse = true;
            Storyboard1.RepeatBehavior = RepeatBehavior.Forever;
            // Calling Begin and then Stop leaves the clock Stopped, which is the state
            // SetBorderBackGround checks before it starts the animation.
            Storyboard1.Begin();
            Storyboard1.Stop();

            this.Loaded += new System.Windows.RoutedEventHandler(TestControl1_Loaded);
        }

        private void TestControl1_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Model.SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;
            SetBorderBackGround();
            schrun.PropertyChanged += thisRun_PropertyChanged;
        }

        private void thisRun_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetBorderBackGround();
        }

        private void SetBorderBackGround()
        {
            Model.SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;
            if (schrun.HasPendingMessages)
            {
                // The tooltip is built only when the animation goes from stopped to running, so
                // messages that arrive while it already runs are not added. Example: one message
                // at 9:05 with text X gives "Pending messages:" followed by a line like "9:05 AM:
                // X", depending on the culture's short time format.
                if (Storyboard1.GetCurrentState() == ClockState.Stopped)
                {
                    string toolTip = "Pending messages:";
                    foreach(SVModel.MDCDispatchMessage msg in schrun.PendingMessages)
                    {
                        toolTip += "\n" + msg.MessageDateTime.ToShortTimeString() + ": " + msg.MessageText;
                    }
                    this.btnClearMessage.SetValue(ToolTipService.ToolTipProperty, toolTip);
                    this.btnClearMessage.SetValue(ToolTipService.PlacementProperty, System.Windows.Controls.Primitives.PlacementMode.Top);
                    Storyboard1.Begin();
                }
            }
            else
            {
                if (Storyboard1.GetCurrentState() == ClockState.Active
                    || Storyboard1.GetCurrentState() == ClockState.Filling)
                {
                    this.textBlock.SetValue(ToolTipService.ToolTipProperty, "Driver name");
                    Storyboard1.Stop();
                }
            }
        }

        private void btnClearMessage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
             Model.SchRun schrun = (CymeVel.Model.SchRun)this.DataContext;
            CymeVel.SVServiceReference.Service1Client client = ((CymeVel.App)Application.Current).GetSVServiceClient();
            schrun.PendingMessages.Clear();
            schrun.HasPendingMessages = false;
            // Local state is cleared before the asynchronous acknowledge call is sent. No
            // completion handler is attached here, so the outcome of that call is not checked.
            client.AcknowlegeUnAcknowlegeForRunAsync(((CymeVel.App)Application.Current).WCFToken, ((CymeVel.App)Application.Current).User.SVClientId, schrun.RunId, ((CymeVel.App)Application.Current).User.Email);
            this.btnClearMessage.SetValue(ToolTipService.ToolTipProperty, null);
            this.textBlock.SetValue(ToolTipService.ToolTipProperty, "Driver name");
        }

    }
}
