/*
 * Builds a printable trip sheet as a WPF user control. The constructor fills the header text
 * blocks and shows the driver's signature. Callers then append one row per trip to gridContent
 * with AddRow, pad the sheet with AddBlankRow and drop the latest row with RemoveLastRow. Each
 * trip row is its own ten-column Grid: the first nine columns have fixed pixel widths and the
 * last, a star column, holds a signature image. AddRow links row and trip both ways so that a
 * PropertyChanged on either trip event can locate its row and rebuild it through PopulateGridRow.
 */
using CymeVel.Model;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using CymeVel.Tools;
using System.Windows;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for LogisticareTripSheetMA.xaml
    /// </summary>
    public partial class LogisticareTripSheetMA : UserControl
    {
        /// <summary>
        /// Only loads the XAML, so the header fields and the signature area keep whatever the
        /// markup defines.
        /// </summary>
        public LogisticareTripSheetMA()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The last-day-billed field shows sheetDateTo as a short date, and the provider id field
        /// shows fundingSourceAccountNum.
        /// </summary>
        public LogisticareTripSheetMA(DateTime sheetDate, DateTime sheetDateTo, string strProvider, string driverName, string vin, EmployeeTrips driverSig, string fundingSourceAccountNum, string runPullOutTime, string runPullInTime)
        {
            this.InitializeComponent();

            textBlockLastDayBilled.Text = sheetDateTo.ToShortDateString();

            textBlockVIN.Text = vin;
            textBlockDriver.Text = driverName;
            textBlockProviderName.Text = strProvider;

            textBlockProviderId.Text = fundingSourceAccountNum;

            if (driverSig != null)
            {
                // Subscribing means a signature loaded after construction still appears; the
                // immediate draw covers one that is already present.
                driverSig.PropertyChanged += driverSig_PropertyChanged;
                DrawDriverSignature(driverSig);
            }
        }

        /// <summary>
        /// Puts a new Image, at least 100 units tall, into borderDriverSig on each call. A null
        /// SignatureImage leaves the border's current child in place, so a signature drawn earlier
        /// stays.
        /// </summary>
        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image image = new Image();
                image.Source = driverSig.SignatureImage;
                image.MinHeight = 100;
                borderDriverSig.Child = image;
            }
        }
        /// <summary>
        /// Only a change named exactly SignatureImage causes a redraw; other property changes on
        /// the EmployeeTrips object are ignored.
        /// </summary>
        void driverSig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature(sender as EmployeeTrips);
            }
        }

        
        /// <summary>
        /// Appends an empty ruled row with the same column layout as trip rows. The inner grid gets
        /// the given fixed height, while its RowDefinition keeps its default size.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid gridRow = new Grid();
            gridRow.Height = height;

            // These values become fixed pixel widths for columns 0 to 8, 690 in total. Column 9 is
            // the only star column, so it takes all remaining width whatever its factor.
            double[] columnMinWidths = new double[] { 75, 100, 150, 30, 70, 70, 70, 55, 70 };
            for (int i = 0; i < 10; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = i < 9 ? new GridLength(columnMinWidths[i]) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(column);

                Border border = new Border();
                border.BorderBrush = new SolidColorBrush(Colors.Black);
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.SetValue(Grid.ColumnProperty, i);

                gridRow.Children.Add(border);
            }

            gridContent.RowDefinitions.Add(new RowDefinition());
            // The row index is the child count read before the add, so with three children already
            // present the new row goes to row 3.
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        public void AddRow(SchTrip trip)
        {
            Grid gridRow = new Grid();
            gridRow.DataContext = trip;

            // The events point back to the row grid so that SchEvent_PropertyChanged can find the
            // row to rebuild.
            trip.PickupEvent.DataContext = gridRow;
            trip.DropoffEvent.DataContext = gridRow;
            trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
            trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;

            RowDefinition rowDef = new RowDefinition();
            // The configured height is used only when it is between 15 and 150 inclusive. A
            // setting of 10 or 200 gives 40, while 150 is kept.
            var rowHeight = new GridLength(TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight >= 15.0 && TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight <= 150.0 ? TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight : 40.0);
            rowDef.Height = rowHeight;

            PopulateGridRow(gridRow, trip);

            gridContent.RowDefinitions.Add(rowDef);
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Any property change on either event rebuilds the whole row. The handler follows the
        /// links set in AddRow: from the event to its row grid, then from the grid to its trip.
        /// </summary>
        private void SchEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Grid gridRow = (sender as SchEvent).DataContext as Grid;
            SchTrip trip = gridRow.DataContext as SchTrip;
            PopulateGridRow(gridRow, trip);
        }

        /// <summary>
        /// Clearing first makes each call replace the row's cells instead of adding a second set.
        /// </summary>
        private void PopulateGridRow(Grid gridRow, SchTrip trip)
        {
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();

            double[] columnMinWidths = new double[] { 75, 100, 150, 30, 70, 70, 70, 55, 70 };
            for (int i = 0; i < 10; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = i < 9 ? new GridLength(columnMinWidths[i]) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(column);

                TextBlock textBlock = null;
                Image signatureImage = null;
                if (i != 9)
                {
                    textBlock = new TextBlock();
                    textBlock.Margin = new Thickness(4, 4, 4, 4);
                    textBlock.TextWrapping = TextWrapping.Wrap;
                    textBlock.VerticalAlignment = VerticalAlignment.Top;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                }
                else
                {
                    signatureImage = new Image();
                }

                Border border = new Border();
                border.BorderBrush = new SolidColorBrush(Colors.Black);
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.SetValue(Grid.ColumnProperty, i);

                var formatString = CymeVel.Tools.UtilTool.GetMileagePrecisionToString();
                switch (i)
                {
                    case 0:
                        textBlock.Text = trip.ServiceDate.ToShortDateString();
                        break;
                    case 1:
                        textBlock.Text = trip.AuthorizationNumber;
                        break;
                    case 2:
                        textBlock.Text = trip.TripCustomer.NameSummary;
                        break;
                    case 3:
                        // Shows only the first letter of the space type; an empty or missing value
                        // shows nothing.
                        textBlock.Text = string.IsNullOrEmpty(trip.PickupEvent.SpaceType) ? string.Empty : trip.PickupEvent.SpaceType.Substring(0, 1);
                        break;
                    case 4:
                        textBlock.Text = trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToString(CymeVel.Tools.UtilTool.GetAppReference().TimeFormatString) : string.Empty;
                        break;
                    case 5:
                        textBlock.Text = trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToString(CymeVel.Tools.UtilTool.GetAppReference().TimeFormatString) : string.Empty;
                        break;
                    case 6:
                        textBlock.Text = trip.WillCallTime.HasValue ? trip.WillCallTime.Value.ToString(CymeVel.Tools.UtilTool.GetAppReference().TimeFormatString) : string.Empty;
                        break;
                    case 7:
                        textBlock.Text = trip.ImportedDistance.ToString(formatString);
                        break;
                    case 8:
                        // The cell is blank when the user hides charge info or the trip has no
                        // charge. Otherwise the charge is rounded to two places with decimal's
                        // default rounding, so 12.345 shows 12.34 and 12.355 shows 12.36.
                        textBlock.Text = CymeVel.Tools.UtilTool.GetAppReference().User.HideChargeInfo || !trip.TripCharge.HasValue ? string.Empty : Math.Round((Decimal)trip.TripCharge, 2).ToString();
                        break;
                    case 9:
                        // The pickup signature wins over the dropoff one; with neither, the image
                        // is dropped and that cell's border stays empty.
                        if (trip.PickupEvent.SignatureImage != null)
                        {
                            signatureImage.Source = trip.PickupEvent.SignatureImage;
                        }
                        else if (trip.DropoffEvent.SignatureImage != null)
                        {
                            signatureImage.Source = trip.DropoffEvent.SignatureImage;
                        }
                        else
                        {
                            signatureImage = null;
                        }
                        break;
                }

                if (textBlock != null)
                    border.Child = textBlock;
                else if (signatureImage != null)
                    border.Child = signatureImage;

                gridRow.Children.Add(border);
            }
        }

        /// <summary>
        /// Removes the last child of gridContent, which is the row just added by AddRow or
        /// AddBlankRow. On an empty grid RemoveAt(-1) throws.
        /// </summary>
        public void RemoveLastRow()
        {
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }
    }
}
