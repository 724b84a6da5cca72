/*
 * Fills a trip form with the transport company's name, address and phone, an additional-passenger
 * flag, and up to three signature images, each drawn into a bordered box at a fixed height of 50.
 * The constructor draws every signature once. It then subscribes to change notifications on the
 * driver record and on the trip's pickup and dropoff events, so the images are redrawn when those
 * objects report a change. The pickup and dropoff handlers reach the trip through DataContext
 * links that the constructor sets up before subscribing.
 */
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using SVModel;
using System.ComponentModel;

namespace CymeVel.User_Controls
{
    public partial class _295Form : UserControl
    {
        public _295Form(EmployeeTrips driverSig, SchTrip schTrip, HICFAValues hicfVals)
        {
            InitializeComponent();

            if (hicfVals != null)
            {
                tbTranspoCoName.Text = hicfVals.CompanyName;
                // Only hicfVals itself is checked for null, so its Address is assumed to be set
                // whenever hicfVals is.
                tbTranspCoAddress.Text = hicfVals.Address.Address;
                tbTranspoCoPhone.Text = hicfVals.Address.Phone;
            }
            else
            {
                tbTranspoCoName.Text = string.Empty;
                tbTranspCoAddress.Text = string.Empty;
                tbTranspoCoPhone.Text = string.Empty;
            }

            // Null and zero both show NO; for example, a count of 2 shows YES.
            tbAddlPassenger.Text = (schTrip.NumAdditionalPassengers.HasValue && schTrip.NumAdditionalPassengers.Value > 0) ? "YES" : "NO";

            // Pointing both events' DataContext at this control is what lets the pickup and
            // dropoff handlers get from the sender back to the trip.
            schTrip.PickupEvent.DataContext = this;
            schTrip.DropoffEvent.DataContext = this;

            driverSig.PropertyChanged += new PropertyChangedEventHandler(driverSig_PropertyChanged);
            schTrip.PickupEvent.PropertyChanged += PickupEvent_PropertyChanged;
            schTrip.DropoffEvent.PropertyChanged += DropoffEvent_PropertyChanged;
            DrawDriverSignature(driverSig);
            DrawPassengerSig(schTrip);
            DrawDoctorSig(schTrip);
        }

        private void DropoffEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Walks from the sender to the event's DataContext (this control, set in the
            // constructor) and then to this control's DataContext, so it relies on that
            // DataContext holding the SchTrip. Any property change redraws both trip-derived
            // signatures.
            SchTrip st = (SchTrip)((UserControl)((SchEvent)sender).DataContext).DataContext;
            DrawDoctorSig(st);
            DrawPassengerSig(st);
        }

        private void PickupEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SchTrip st = (SchTrip)((UserControl)((SchEvent)sender).DataContext).DataContext;
            DrawDoctorSig(st);
            DrawPassengerSig(st);
        }

        /// <summary>
        /// Prefers the pickup event's signature and falls back to the dropoff one. When neither
        /// exists, the border keeps whatever child it already had, so a signature that later
        /// becomes null is not cleared.
        /// </summary>
        private void DrawPassengerSig(SchTrip schTrip)
        {
            Image img = null;
            if (schTrip.PickupEvent.SignatureImage != null)
            {
                img = new Image();
                img.SetValue(Image.SourceProperty, schTrip.PickupEvent.SignatureImage);
            }
            else if (schTrip.DropoffEvent.SignatureImage != null)
            {
                img = new Image();
                img.SetValue(Image.SourceProperty, schTrip.DropoffEvent.SignatureImage);
            }
            if (img != null)
            {
                img.SetValue(Image.MinHeightProperty, 50.0d);
                img.SetValue(Image.MaxHeightProperty, 50.0d);
                BorderPassengerSig.Child = img;
            }


        }

        /// <summary>
        /// Uses the same pickup-then-dropoff fallback, but over the events' DriverSignatureImage
        /// and into BorderDoctorSig.
        /// </summary>
        private void DrawDoctorSig(SchTrip schTrip)
        {
            Image img = null;
            if (schTrip.PickupEvent.DriverSignatureImage != null)
            {
                img = new Image();
                img.SetValue(Image.SourceProperty, schTrip.PickupEvent.DriverSignatureImage);
            }
            else if (schTrip.DropoffEvent.DriverSignatureImage != null)
            {
                img = new Image();
                img.SetValue(Image.SourceProperty, schTrip.DropoffEvent.DriverSignatureImage);
            }
            if (img != null)
            {
                img.SetValue(Image.MinHeightProperty, 50.0d);
                img.SetValue(Image.MaxHeightProperty, 50.0d);
                BorderDoctorSig.Child = img;
            }


        }

        /// <summary>
        /// Unlike the trip signatures there is no fallback, and a null image leaves BorderDriverSig
        /// unchanged.
        /// </summary>
        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image img = new Image();
                img.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                img.SetValue(Image.MinHeightProperty, 50.0d);
                img.SetValue(Image.MaxHeightProperty, 50.0d);
                BorderDriverSig.Child = img;
            }
        }

        private void driverSig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a SignatureImage change triggers a redraw, whereas the pickup and dropoff
            // handlers redraw on any property.
            if (e.PropertyName == "SignatureImage")
                this.DrawDriverSignature((EmployeeTrips)sender);

        }
    }
}
