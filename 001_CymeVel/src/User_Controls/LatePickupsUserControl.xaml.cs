/*
 * Shows how many pickups are running late as a clickable line of text that raises
 * OnGoToLateEvents. Setting NumLatePickup stores the count and rewrites the text through the
 * control's Dispatcher, so the setter can be called from a thread other than the UI thread. Mouse
 * enter and leave switch the cursor and the underline, which makes the text look like a link.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for LatePickupsUserControl.xaml
    /// </summary>
    public partial class LatePickupsUserControl : UserControl
    {
        public delegate void GoToLateEvents(object sender);

        public event GoToLateEvents OnGoToLateEvents;

        private int _numLatePickup;

        public int NumLatePickup
        {
            get => _numLatePickup;
            set
            {
                _numLatePickup = value;
                SetTextStatusTextBlock();
            }
        }

        private void SetTextStatusTextBlock()
        {
            // Invoke runs synchronously on the UI thread, so a caller on a background thread waits
            // until the text is set; a count of 3 shows "3 pickups running late".
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                this.tbEventsRunningLate.Text = this._numLatePickup.ToString() + " pickups running late";
            }));
        }

        public LatePickupsUserControl()
        {
            InitializeComponent();
        }

        private void TbEventsRunningLate_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cast assumes the handler is attached to a TextBlock.
            TextBlock _tb = (TextBlock)sender;
            this.Cursor = Cursors.Hand;
            _tb.TextDecorations = TextDecorations.Underline;
        }

        private void TbEventsRunningLate_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock _tb = (TextBlock)sender;
            this.Cursor = Cursors.Arrow;
            _tb.TextDecorations = null;
        }

        private void TbEventsRunningLate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers, the click does nothing.
            if (OnGoToLateEvents != null) OnGoToLateEvents(this);
        }
    }
}
