/*
 * Builds the AZ trip sheet as a WPF grid. The constructor fills the header and driver signature;
 * callers append trip rows with AddRow, filler rows with AddBlankRow and drop the last one with
 * RemoveLastRow. Rows have eleven columns, and the last three hold images instead of text: two
 * show the rider signature chosen from the trip's events, and the last shows the driver signature.
 * AddRow ties each trip's pickup and dropoff events to their row grid through DataContext, so any
 * event property change rebuilds that row through PopulateGridRow. The last-day-billed date is
 * moved forward to the Saturday of the week that contains sheetDateTo.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.User_Controls
{
    public partial class LogisticareTripSheetAZ
    {

        /// <summary>
        /// Leaves every header field at the text given in the markup.
        /// </summary>
        public LogisticareTripSheetAZ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// driverSig may be null, in which case no signature is drawn and no change handler is
        /// attached.
        /// </summary>
        public LogisticareTripSheetAZ(DateTime sheetDate, DateTime sheetDateTo, string strProvider, string driverName, string vin, EmployeeTrips driverSig)
        {
            InitializeComponent();
            // DayOfWeek runs from Sunday as 0 to Saturday as 6, so this reaches the Saturday
            // ending that week. A Wednesday (3) gets 3 days added, a Saturday gets 0 and a Sunday
            // gets 6.
            int daysToAdd = 6 - (int)sheetDateTo.DayOfWeek;
            textBlockLastDayBilled.Text = sheetDateTo.AddDays(daysToAdd).ToShortDateString();

            textBlockVIN.Text = vin;
            textBlockDriver.Text = driverName;
            textBlockProviderName.Text = strProvider;

            if (driverSig != null)
            {
                driverSig.PropertyChanged += driverSig_PropertyChanged;
                DrawDriverSignature(driverSig);
            }
        }

        /// <summary>
        /// Draws the signature into borderDriverSigImage with a 100-unit minimum height. A null
        /// SignatureImage leaves the border as it was.
        /// </summary>
        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image imgDriverSig = new Image();
                imgDriverSig.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                imgDriverSig.SetValue(MinHeightProperty, 100.0);
                borderDriverSigImage.Child = imgDriverSig;
            }
        }

        /// <summary>
        /// Reacts only to SignatureImage changes and redraws from the sender, which must be the
        /// EmployeeTrips subscribed in the constructor.
        /// </summary>
        private void driverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature((EmployeeTrips)sender);
            }
        }

        /// <summary>
        /// Appends empty bordered cells across the same eleven columns that trip rows use. The
        /// inner grid's fixed Height sets the visible size, while the added RowDefinition keeps its
        /// default sizing.
        /// </summary>
        public void AddBlankRow(int height)
        {
            var gridBlankRow = new Grid { Height = height };

            // Ten fixed widths add up to 925 units, plus a star-sized eleventh column that takes
            // the remaining width.
            var columnWidths = new double[] { 75, 100, 150, 30, 70, 70, 55, 55, 220, 100 };
            for (var i = 0; i < 11; i++)
            {
                var tempCol = new ColumnDefinition {
                    Width = i < 10 ? new GridLength(columnWidths[i]) : new GridLength(100, GridUnitType.Star)
                };

                gridBlankRow.ColumnDefinitions.Add(tempCol);

                var tempBorderBlankCell = new Border {
                    BorderBrush = new SolidColorBrush(Colors.Black),
                    BorderThickness = new Thickness(1, 1, 1, 1)
                };

                tempBorderBlankCell.SetValue(Grid.ColumnProperty, i);
                gridBlankRow.Children.Add(tempBorderBlankCell);
            }

            gridContent.RowDefinitions.Add(new RowDefinition());
            // The child count matches the new row's index only while gridContent holds one child
            // per row definition.
            gridBlankRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridBlankRow);
        }

        /// <summary>
        /// Adds a trip row linked both ways: the events point to the row grid and the grid points
        /// to the trip, so an event change can find and rebuild the row.
        /// </summary>
        public void AddRow(SchTrip trip)
        {
            var gridRow = new Grid {
                DataContext = trip
            };

            // Place the grid row's data context into the event data context, to be able to reference the grid row later on
            trip.PickupEvent.DataContext = gridRow;
            trip.DropoffEvent.DataContext = gridRow;

            // Add event property changed handlers to update grid row if event changes, e.g. if driver signature changes
            trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
            trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;

            // Set row height
            var tempRow = new RowDefinition();
            // The configured height is used only between 15 and 150; otherwise the row is 35 units
            // high. For example, a setting of 0 gives 35 and a setting of 80 gives 80.
            var tempHeight = new GridLength(TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight >= 15 &&
                                            TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight <= 150
                ? TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight
                : 35);
            tempRow.Height = tempHeight;

            // Populate row
            PopulateGridRow(gridRow, trip);

            // Add row to the trip sheet
            gridContent.RowDefinitions.Add(tempRow);
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Rebuilds the whole row on any event property change; the casts require the DataContext
        /// links set up in AddRow to still be in place.
        /// </summary>
        private void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var gridRow = (Grid)((SchEvent)sender).DataContext;
            var trip = (SchTrip)gridRow.DataContext;
            PopulateGridRow(gridRow, trip);
        }

        /// <summary>
        /// Recreates all eleven cells, with text in columns 0 to 7 and images in columns 8 to 10.
        /// Clearing first stops repeated rebuilds from stacking cells.
        /// </summary>
        private void PopulateGridRow(Grid gridRow, SchTrip trip)
        {
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();

            var columnWidths = new double[] { 75, 100, 150, 30, 70, 70, 55, 55, 220, 100 };

            for (var i = 0; i < 11; i++)
            {
                var tempCol = new ColumnDefinition
                {
                    Width = i < 10 ? new GridLength(columnWidths[i]) : new GridLength(100, GridUnitType.Star)
                };
                gridRow.ColumnDefinitions.Add(tempCol);

                TextBlock tempLabel = null;
                Image tempImage = null;

                // First create the block to hold the data
                if (i != 8 && i != 9 && i != 10)
                {
                    tempLabel = new TextBlock
                    {
                        Margin = new Thickness(4, 4, 4, 4),
                        TextWrapping = TextWrapping.Wrap,
                        VerticalAlignment = VerticalAlignment.Top,
                        HorizontalAlignment = HorizontalAlignment.Left
                    };
                }
                else
                {
                    tempImage = new Image();
                }

                // Next create a border
                var tempBorderHeaderCell = new Border
                {
                    BorderBrush = new SolidColorBrush(Colors.Black),
                    BorderThickness = new Thickness(1, 1, 1, 1)
                };
                tempBorderHeaderCell.SetValue(Grid.ColumnProperty, i);

                string precisionFormat = Tools.UtilTool.GetMileagePrecisionToString();

                // Lastly populate the block of data
                switch (i)
                {
                    case 0:
                        tempLabel.Text = trip.ServiceDate.ToShortDateString();
                        break;

                    case 1:
                        tempLabel.Text = trip.AuthorizationNumber;
                        break;

                    case 2:
                        tempLabel.Text = trip.TripCustomer.NameSummary;
                        break;

                    case 3:
                        tempLabel.Text = string.IsNullOrEmpty(trip.PickupEvent.SpaceType) ? string.Empty : trip.PickupEvent.SpaceType.Substring(0, 1);
                        break;

                    case 4:
                        tempLabel.Text = trip.PickupEvent.PerformDateTime.HasValue
                            ? trip.PickupEvent.PerformDateTime.Value.ToString(
                                ((App)Application.Current).TimeFormatString)
                            : string.Empty;
                        break;

                    case 5:
                        tempLabel.Text = trip.DropoffEvent.PerformDateTime.HasValue
                            ? trip.DropoffEvent.PerformDateTime.Value.ToString(
                                ((App)Application.Current).TimeFormatString)
                            : string.Empty;
                        break;

                    case 6:
                        // In this layout column 6 holds the distance and column 7 the charge,
                        // formatted with the mileage precision string.
                        tempLabel.Text = trip.ImportedDistance.ToString(precisionFormat);
                        break;

                    case 7:
                        // The cell is blank when charges are hidden for the user or there is no
                        // charge. Otherwise the charge is rounded to two places with banker's
                        // rounding, so 7.125 shows as 7.12.
                        tempLabel.Text = ((App)Application.Current).User.HideChargeInfo || trip.TripCharge == null ? string.Empty : decimal.Round(trip.TripCharge.Value, 2).ToString();
                        break;

                    case 8:
                        // Columns 8 and 9 apply the same choice, pickup rider signature first and
                        // dropoff second, so both show the same image. With neither, the cell is
                        // only a border.
                        if (trip.PickupEvent.SignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
                        }
                        else if (trip.DropoffEvent.SignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
                        }
                        else
                        {
                            tempImage = null;
                        }
                        break;

                    case 9:
                        if (trip.PickupEvent.SignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
                        }
                        else if (trip.DropoffEvent.SignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
                        }
                        else
                        {
                            tempImage = null;
                        }
                        break;

                    case 10:
                        // The driver signature follows the same order: pickup event first, then
                        // dropoff.
                        if (trip.PickupEvent.DriverSignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.PickupEvent.DriverSignatureImage);
                        }
                        else if (trip.DropoffEvent.DriverSignatureImage != null)
                        {
                            tempImage.SetValue(Image.SourceProperty, trip.DropoffEvent.DriverSignatureImage);
                        }
                        else
                        {
                            tempImage = null;
                        }
                        break;
                }

                if (tempLabel != null)
                {
                    tempBorderHeaderCell.Child = tempLabel;
                }
                else if (tempImage != null)
                {
                    tempBorderHeaderCell.Child = tempImage;
                }

                gridRow.Children.Add(tempBorderHeaderCell);
            }
        }

        /// <summary>
        /// Removes the last child added to gridContent. Row definitions are not touched, and at
        /// least one child must exist.
        /// </summary>
        public void RemoveLastRow()
        {
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }
    }
}
