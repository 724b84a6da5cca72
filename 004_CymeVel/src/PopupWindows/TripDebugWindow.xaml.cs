/*
 * Shows a topmost popup with a trip's GUID and a status label worked out from the trip, and lets
 * the user copy the GUID or close the window.
 */
using CymeVel.Model;
using System.Windows;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for TripDebugWindow.xaml
    /// </summary>
    public partial class TripDebugWindow : Window
    {
        public TripDebugWindow(SchTrip tripInfo)
        {
            InitializeComponent();
            this.Topmost = true;
            txtTripGuid.Text = tripInfo.TripGUID.ToString();
            // Status checks run in priority order and stop at the first match, so a canceled
            // pickup shows "Canceled" even if the trip also has a performed dropoff or a run.
            if (tripInfo.PickupEvent.IsCanceled)
            {
                tbTripStatus.Text = "Canceled";
                return;
            }
            if (tripInfo.IsDryRun)
            {
                tbTripStatus.Text = "No-Show";
                return;
            }
            if (tripInfo.DropoffEvent.PerformDateTime != null)
            {
                tbTripStatus.Text = "Performed";
                return;
            }
            // Reached only for trips that are not canceled, dry runs or performed; any run name
            // other than the empty string counts as scheduled.
            if (tripInfo.RunName != string.Empty)
            {
                tbTripStatus.Text = "Scheduled";
                return;
            }
            tbTripStatus.Text = "Unscheduled";
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the text box's current contents rather than reading the trip again.
            Clipboard.SetText(txtTripGuid.Text);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
