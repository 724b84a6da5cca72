using System;
using System.ComponentModel;
using System.Windows;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Makes a will-call trip (its DataContext, a copy of the trip) ready: on OK the pickup's
    /// requested and earliest times become the time entered, on the trip's service date.
    /// </summary>
    public partial class QuickWillCallSetReadyChildWindow : Window
    {
        public QuickWillCallSetReadyChildWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            textBoxReadyTime.Text = UtilTool.NowForClient().ToShortTimeString();
            Closing += QuickWillCallSetReadyChildWindow_Closing;
        }

        /// <summary>
        /// The time is checked as the window closes with OK; a time that does not parse keeps the
        /// window open.
        /// </summary>
        private void QuickWillCallSetReadyChildWindow_Closing(object sender, CancelEventArgs e)
        {
            if (DialogResult != true)
                return;

            DateTime readyTime;
            if (!DateTime.TryParse(textBoxReadyTime.Text, out readyTime))
            {
                MessageBox.Show("Invalid ready time.");
                e.Cancel = true;
                return;
            }

            SchTrip trip = (SchTrip)DataContext;
            trip.PickupEvent.ReqTime = trip.PickupEvent.NoSoonerThan = trip.ServiceDate.Date + readyTime.TimeOfDay;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}
