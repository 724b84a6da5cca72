/*
 * Shows one trip line on the Paratransit sheet. The trip passed to the constructor becomes the
 * DataContext. SetUI reads the client signature, pickup and dropoff odometers, a no-show mark and
 * the rounded distance from it. SetUI runs at construction and again on Loaded. When DataContext
 * is null, as after the parameterless constructor, SetUI does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Model = CymeVel.Model;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ParatransitPTSTripSheetRow.xaml
    /// </summary>
    public partial class ParatransitPTSTripSheetRow : UserControl
    {
        public ParatransitPTSTripSheetRow(Model.SchTrip trip)
        {
            InitializeComponent();
            DataContext = trip;
            SetUI();
            Loaded += ParatransitPTSTripSheetRow_Loaded;
        }

        public ParatransitPTSTripSheetRow()
        {
            InitializeComponent();
            Loaded += ParatransitPTSTripSheetRow_Loaded;
        }

        private void ParatransitPTSTripSheetRow_Loaded(object sender, RoutedEventArgs e)
        {
            SetUI();
        }

        void SetUI()
        {
            Model.SchTrip trip = ((Model.SchTrip)DataContext);
            if (trip == null) return;

            // The pickup signature comes before the dropoff signature; with neither, the border
            // keeps its existing content.
            Image imgSig = new Image();
            if (trip.PickupEvent.SignatureImage != null)
                imgSig.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
            else if (trip.DropoffEvent.SignatureImage != null)
                imgSig.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
            else imgSig = null;

            if (imgSig != null)
            {
                borderClientSig.Child = imgSig;
            }

            textBlockBegMlg.Text = trip.PickupEvent.Odometer.HasValue ? trip.PickupEvent.Odometer.Value.ToString() : string.Empty;
            textBlockEndMlg.Text = trip.DropoffEvent.Odometer.HasValue ? trip.DropoffEvent.Odometer.Value.ToString() : string.Empty;
            // A dry-run trip shows "NS"; any other trip shows a blank.
            textBlockDryRun.Text = trip.IsDryRun ? "NS" : string.Empty;
            // Rounded to two places, so 3.456 shows as 3.46.
            textBlockTotalMlg.Text = System.Math.Round(trip.DisplayDistance, 2).ToString();

        }



    }
}
