/*
 * Shows one SETrans trip line. The trip becomes the DataContext, and SetUI blackens the border of
 * the matching space-type box and of the no-show box, then shows the client signature. The row
 * listens to PropertyChanged on both the pickup and dropoff events and runs SetUI again on any
 * change and on Loaded. SetUI only sets borders to black and never clears them, so a mark stays
 * once drawn.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Model = CymeVel.Model;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for SETransTripSheetRow.xaml
    /// </summary>
    public partial class SETransTripSheetRow : UserControl
    {
        public SETransTripSheetRow(Model.SchTrip trip)
        {
            InitializeComponent();
            DataContext = trip;
            // Every property change on either event, not just a signature change, runs the whole
            // SetUI again.
            trip.PickupEvent.PropertyChanged += SETransTripSheetRow_PropertyChanged;
            trip.DropoffEvent.PropertyChanged += SETransTripSheetRow_PropertyChanged;
            SetUI();
            Loaded += SETransTripSheetRow_Loaded;
        }

        private void SETransTripSheetRow_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetUI();
        }

        /// <summary>
        /// Without a trip, SetUI returns early until a DataContext is set or inherited.
        /// </summary>
        public SETransTripSheetRow()
        {
            InitializeComponent();
            Loaded += SETransTripSheetRow_Loaded;
        }

        void SetUI()
        {
            Model.SchTrip trip = ((Model.SchTrip)DataContext);
            // Does nothing in the designer or when there is no trip.
            if (DesignerProperties.GetIsInDesignMode(this) ||
                trip == null) return;
            // Only the first letter of the pickup space type picks the box to outline: A, W or S.
            // Any other letter, or an empty or unset type, outlines none.
            switch (string.IsNullOrEmpty(trip.PickupEvent.SpaceType) ? '\0' : trip.PickupEvent.SpaceType[0])
            {
                case 'A':
                    borderAMB.BorderBrush = new SolidColorBrush(Colors.Black);
                    break;
                case 'W':
                    borderWCH.BorderBrush = new SolidColorBrush(Colors.Black);
                    break;
                case 'S':
                    borderSTR.BorderBrush = new SolidColorBrush(Colors.Black);
                    break;
            }
            // A dry-run trip gets the NS box outlined.
            if (trip.IsDryRun)
            {
                borderNS.BorderBrush = new SolidColorBrush(Colors.Black); ;
            }




            if (trip == null) return;

            // The pickup signature comes first, then the dropoff signature; with neither, the
            // border is left unchanged.
            Image imgSig = new Image();
            if (trip.PickupEvent.SignatureImage != null)
                imgSig.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
            else if (trip.DropoffEvent.SignatureImage != null)
                imgSig.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
            else imgSig = null;

            if (imgSig != null)
            {
                // Equal minimum and maximum heights fix the signature image at 35 units tall.
                imgSig.SetValue(Image.MinHeightProperty, 35.0);
                imgSig.SetValue(Image.MaxHeightProperty, 35.0);
                borderClientSig.Child = imgSig;
            }
        }

        private void SETransTripSheetRow_Loaded(object sender, RoutedEventArgs e)
        {
            SetUI();
        }


    }
}
