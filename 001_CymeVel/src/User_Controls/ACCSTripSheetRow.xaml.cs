/*
 * Shows the return leg of a trip as one row of a trip sheet, or marks the row as one-way when
 * there is no return trip. With a trip, the trip becomes the DataContext and its pickup and
 * dropoff events are watched, so any property change on either repopulates the whole row.
 * Population formats the arrival and dropoff times with the application's time format, shows both
 * odometer readings and their difference, and places a signature image. A separate public method
 * draws a given event's signature into another border.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using SVModel;

namespace CymeVel.User_Controls
{
    public partial class ACCSTripSheetRow : UserControl
    {
        public ACCSTripSheetRow(SchTrip returnTrip)
        {
            InitializeComponent();

            // A null return trip means one way: every return field is blanked and the one-way
            // marker replaces the round-trip marker.
            if (returnTrip != null)
            {
                // Set before the subscriptions because the change handler reads the trip back from
                // DataContext rather than from the sender.
                this.DataContext = returnTrip;
                returnTrip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
                returnTrip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;
                PopulateUI(returnTrip);
            }
            else
            {
                tbReturnArriveTime.Text = string.Empty;
                tbReturnDropoffTime.Text = string.Empty;
                tbReturnPickupOdom.Text = string.Empty;
                tbReturnDropoffOdom.Text = string.Empty;
                tbReturnTotalMiles.Text = string.Empty;
                tbReturnNameSummary.Text = string.Empty;
                tbRoundTrip.Visibility = Visibility.Collapsed;
                tbOneWay.Visibility = Visibility.Visible;
            }


        }

        private void PopulateUI(SchTrip returnTrip)
        {
            // Arrival comes from the pickup event, but the dropoff time comes from the dropoff
            // event's PerformDateTime; missing values show as empty text.
            tbReturnArriveTime.Text = returnTrip.PickupEvent.ArriveDateTime.HasValue ? returnTrip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
            tbReturnDropoffTime.Text = returnTrip.DropoffEvent.PerformDateTime.HasValue ? returnTrip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty; ;
            tbReturnPickupOdom.Text = returnTrip.PickupEvent.Odometer.HasValue ? returnTrip.PickupEvent.Odometer.Value.ToString() : string.Empty; ;
            tbReturnDropoffOdom.Text = returnTrip.DropoffEvent.Odometer.HasValue ? returnTrip.DropoffEvent.Odometer.Value.ToString() : string.Empty; ;
            // Miles are the dropoff reading minus the pickup reading; for example, 1200 and 1215
            // give 15. If either reading is missing the cell shows N/A.
            tbReturnTotalMiles.Text = (!returnTrip.DropoffEvent.Odometer.HasValue || !returnTrip.PickupEvent.Odometer.HasValue) ? "N/A" : (returnTrip.DropoffEvent.Odometer.Value - returnTrip.PickupEvent.Odometer.Value).ToString();

            tbReturnNameSummary.Text = returnTrip.TripCustomer.NameSummary;

            // If the dropoff is performed by a new truck the pickup signature will have already been nulled out, so fall back to the dropoff signature.
            Image img = null;
            if (returnTrip.PickupEvent.SignatureImage != null)
            {
                img = new Image();
                img.Source = returnTrip.PickupEvent.SignatureImage;
            }
            else if (returnTrip.DropoffEvent.SignatureImage != null)
            {
                img = new Image();
                img.Source = returnTrip.DropoffEvent.SignatureImage;
            }

            // With no signature on either event the border keeps its previous child, so
            // repopulating never removes an image already shown.
            if (img != null)
            {
                borderReturnSig.Child = img;
            }

            tbRoundTrip.Visibility = Visibility.Visible;
            tbOneWay.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Different for each form, but always able to be one image or another
        /// </summary>
        /// <param name="schEvent"></param>
        public void DrawApptSig(SchEvent schEvent)
        {
            Image img = null;

            // A null SignatureImage leaves borderSigImage unchanged rather than clearing it.
            if (schEvent.SignatureImage != null)
            {
                img = new Image();
                img.Source = schEvent.SignatureImage;
            }

            if (img != null)
            {
                borderSigImage.Child = img;
            }
        }

        void SchEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores which event changed and which property; the whole row is rebuilt each time.
            this.PopulateUI((SchTrip)this.DataContext);
        }

    }
}
