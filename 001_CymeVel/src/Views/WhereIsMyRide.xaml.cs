using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel.PopupWindows;

namespace CymeVel.Views
{
    /// <summary>
    /// The Where's My Ride tab: a rider lookup with the ride status of the rider's trips, and the
    /// window that sends the rider the link to follow the selected trip.
    /// </summary>
    public partial class WhereIsMyRide : Page
    {
        public WhereIsMyRide()
        {
            InitializeComponent();
        }

        private void buttonSendLink_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = tripControl.SelectedTrip;
            if (trip == null)
            {
                MessageBox.Show("Look up a rider and select a trip first.");
                return;
            }
            new SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate).ShowDialog();
        }
    }
}
