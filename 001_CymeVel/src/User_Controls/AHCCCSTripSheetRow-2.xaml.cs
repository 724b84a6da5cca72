/*
 * Draws one line of a trip sheet and shows whether the trip has a return leg. With a return trip,
 * the round-trip box is blacked and the one-way box shown; without one, the one-way box is blacked
 * and the round-trip box shown. It listens to the return trip's pickup and dropoff events and
 * reapplies that marking on any change.
 */
using System.Windows.Controls;
using CymeVel.Model;
using SVModel;
using System.Windows.Media;

namespace CymeVel.User_Controls
{
    public partial class AHCCCSTripSheetRow_2 : UserControl
    {
        public AHCCCSTripSheetRow_2(SchTrip returnTrip)
        {
            InitializeComponent();
            if (returnTrip != null )
            {
                // AddRow on the sheet sets this row's DataContext to the appointment trip right
                // after construction, so this value does not last.
                this.DataContext = returnTrip;
                returnTrip.PickupEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SchEvent_PropertyChanged);
                returnTrip.DropoffEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SchEvent_PropertyChanged);
                this.PopulateUI(returnTrip);
            }
            else
            {
                //Make it black
                tbOneWay.Background = Brushes.Black;
                tbRoundTrip.Visibility = System.Windows.Visibility.Visible;
            }
        }


        private void PopulateUI(SchTrip returnTrip)
        {
            
            if (returnTrip.PickupEvent.SignatureImage != null)
            {
                Image newImage = new Image();
                newImage.Source = returnTrip.PickupEvent.SignatureImage;            
            }
            else if (returnTrip.DropoffEvent.SignatureImage != null)
            {
                Image newImage = new Image();
                newImage.Source = returnTrip.DropoffEvent.SignatureImage;
            }

            tbRoundTrip.Background = Brushes.Black;
            tbOneWay.Visibility = System.Windows.Visibility.Visible;

        }

        public void DrawApptSig(SchEvent schEvent)
        {
            if (schEvent.SignatureImage != null)
            {
                Image newImage = new Image();
                newImage.Source = schEvent.SignatureImage;
            }

          
        }

        /// <summary>
        /// Runs for every property name, and casts whatever DataContext holds at that moment, which
        /// after AddRow is the appointment trip.
        /// </summary>
        private void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PopulateUI((SchTrip)DataContext);

        }

    }
}
