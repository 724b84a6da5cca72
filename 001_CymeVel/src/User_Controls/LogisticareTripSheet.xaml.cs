/*
 * Builds a printable trip sheet as a WPF grid. The constructor fills the header text blocks and
 * the driver signature; callers then append one row per trip with AddRow, pad the sheet with
 * AddBlankRow and trim it with RemoveLastRow. Each trip row is a nested Grid of bordered cells,
 * and blank rows use the same column widths so their borders line up. AddRow links the trip's
 * pickup and dropoff events back to their row grid through DataContext, so a property change on
 * either event calls PopulateGridRow to rebuild that row. The driver signature is redrawn in the
 * same way when the EmployeeTrips object reports a new SignatureImage.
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
    /// <summary>
    /// Carries a trip's identity, the rider's name, the pickup and dropoff addresses (both as one
    /// combined string and as separate parts) and an optional trip date; it holds data only.
    /// </summary>
    class TripToCancel
    {
        public Guid TripGuid { get; set; }
        public string AuthNo { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullPickupAddress { get; set; }
        public string PickupAddress { get; set; }
        public string PickupCity { get; set; }
        public string PickupState { get; set; }
        public string PickupZip { get; set; }
        public string FullDropoffAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string DropoffCity { get; set; }
        public string DropoffState { get; set; }
        public string DropoffZip { get; set; }
        public DateTime? TripDate { get; set; }
    }

    public partial class LogisticareTripSheet
    {

        /// <summary>
        /// Leaves every header field at the text given in the markup.
        /// </summary>
        public LogisticareTripSheet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// header must be non-null because its properties are read directly. driverSig may be null,
        /// in which case no signature is drawn and no change handler is attached.
        /// </summary>
        public LogisticareTripSheet(DateTime sheetDate, DateTime sheetDateTo, string strProvider, string driverName, string vin, EmployeeTrips driverSig, 
            LogisticareTripSheetHeader header)
        {
            InitializeComponent();

            // The last-day-billed field shows sheetDateTo's short date as given, with no
            // adjustment.
            textBlockLastDayBilled.Text = sheetDateTo.ToShortDateString();

            textBlockVIN.Text = vin;
            textBlockDriver.Text = driverName;
            textBlockProviderName.Text = strProvider;
            // A null or empty Title leaves tbTitle with the text from the markup, whereas a
            // missing Line1 to Line5 is shown as blank.
            if (!string.IsNullOrEmpty(header.Title))
            {
                tbTitle.Text = header.Title;
            }

            tbLine1.Text = string.IsNullOrEmpty(header.Line1) ? string.Empty : header.Line1;
            tbLine2.Text = string.IsNullOrEmpty(header.Line2) ? string.Empty : header.Line2;
            tbLine3.Text = string.IsNullOrEmpty(header.Line3) ? string.Empty : header.Line3;
            tbLine4.Text = string.IsNullOrEmpty(header.Line4) ? string.Empty : header.Line4;
            tbLine5.Text = string.IsNullOrEmpty(header.Line5) ? string.Empty : header.Line5;

            if (driverSig != null)
            {
                // Subscribing here lets a signature that arrives after construction fill the
                // border later.
                driverSig.PropertyChanged += driverSig_PropertyChanged;
                DrawDriverSignature(driverSig);
            }
        }

        /// <summary>
        /// Puts the signature into a new Image inside borderDriverSig with a 50-unit minimum
        /// height. A null SignatureImage leaves the border as it was, so a signature drawn earlier
        /// stays in place.
        /// </summary>
        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image imgDriverSig = new Image();
                imgDriverSig.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                imgDriverSig.SetValue(MinHeightProperty, 50.0);
                borderDriverSig.Child = imgDriverSig;
            }
        }

        /// <summary>
        /// Only SignatureImage changes trigger a redraw; the sender must be the EmployeeTrips
        /// instance subscribed in the constructor.
        /// </summary>
        private void driverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature((EmployeeTrips)sender);
            }
        }

        /// <summary>
        /// Appends a row of empty bordered cells across the same ten columns that trip rows use, so
        /// the grid lines stay aligned.
        /// </summary>
        public void AddBlankRow(int height)
        {
            // The inner grid's fixed Height sets the visible size, because the RowDefinition added
            // below keeps its default sizing.
            var gridBlankRow = new Grid { Height = height };

            // Nine fixed widths add up to 695 units; the tenth column is star-sized and takes
            // whatever width remains.
            var columnWidths = new double[] { 80, 100, 150, 30, 70, 70, 70, 55, 70 };
            for (var i = 0; i < 10; i++)
            {
                var tempCol = new ColumnDefinition {
                    Width = i < 9 ? new GridLength(columnWidths[i]) : new GridLength(100, GridUnitType.Star)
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
            // The child count is used as the row index, so this lands in the newly added row only
            // while gridContent holds one child per row definition. For example, three earlier
            // rows mean three children, and this grid goes to row 3.
            gridBlankRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridBlankRow);
        }

        /// <summary>
        /// Adds one trip row and keeps it live: both events point back to the row grid and the grid
        /// points to the trip, so a later event change can find and rebuild its row.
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
            // The configured row height is used only between 15 and 150 units. Outside that range
            // it falls back to 40, so a setting of 10 or 200 gives 40, while 60 is used as is.
            var tempHeight = new GridLength(TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight >= 15 &&
                                            TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight <= 150
                ? TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight
                : 40);
            tempRow.Height = tempHeight;

            // Populate row
            PopulateGridRow(gridRow, trip);

            // Add row to the trip sheet
            gridContent.RowDefinitions.Add(tempRow);
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Any property change on either event rebuilds the whole row. The casts require the
        /// event's DataContext to still be the row Grid set in AddRow, and that grid's DataContext
        /// to still be the trip.
        /// </summary>
        private void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var gridRow = (Grid)((SchEvent)sender).DataContext;
            var trip = (SchTrip) gridRow.DataContext;
            PopulateGridRow(gridRow, trip);
        }


        /// <summary>
        /// Rebuilds every cell of a row from the trip: columns 0 to 8 get wrapped text blocks and
        /// column 9 gets the rider signature image.
        /// </summary>
        private void PopulateGridRow(Grid gridRow, SchTrip trip)
        {
            // Clearing first stops repeated rebuilds from stacking a second set of columns and
            // cells onto the row.
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();

            var columnWidths = new double[] { 80, 100, 150, 30, 70, 70, 70, 55, 70 };

            for (var i = 0; i < 10; i++)
            {
                var tempCol = new ColumnDefinition
                {
                    Width = i < 9 ? new GridLength(columnWidths[i]) : new GridLength(100, GridUnitType.Star)
                };
                gridRow.ColumnDefinitions.Add(tempCol);

                TextBlock tempLabel = null;
                Image tempImage = null;

                // First create the block to hold the data
                if (i != 9)
                {
                    // Column 9 gets an Image instead, so its switch case must not touch tempLabel.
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
                        // Shows the first letter of the seating type. An empty or null SpaceType
                        // shows nothing.
                        tempLabel.Text = string.IsNullOrEmpty(trip.PickupEvent.SpaceType) ? string.Empty : trip.PickupEvent.SpaceType.Substring(0, 1);
                        break;

                    // Times use the application's TimeFormatString; an event with no
                    // PerformDateTime leaves the cell blank.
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
                        tempLabel.Text = trip.WillCallTime.HasValue
                            ? trip.WillCallTime.Value.ToString(((App)Application.Current).TimeFormatString)
                            : string.Empty;
                        break;

                    case 7:
                        tempLabel.Text = trip.ImportedDistance.ToString(precisionFormat);
                        break;

                    case 8:
                        // The cell is blank when the user's HideChargeInfo is set or there is no
                        // charge. Otherwise decimal.Round uses its default banker's rounding, so
                        // 12.345 shows as 12.34 and 12.355 as 12.36.
                        tempLabel.Text = ((App) Application.Current).User.HideChargeInfo || trip.TripCharge == null
                            ? string.Empty
                            : decimal.Round(trip.TripCharge.Value, 2).ToString();
                        break;

                    case 9:
                        // The pickup signature is preferred over the dropoff one. With neither,
                        // tempImage becomes null and the cell keeps only its border.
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
                }

                // One of the two is set, except for column 9 with no signature, which leaves the
                // border empty.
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
        /// Removes the most recently added child of gridContent, which after AddRow or AddBlankRow
        /// is that row's grid. Row definitions are not touched, and at least one child must exist.
        /// </summary>
        public void RemoveLastRow()
        {
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }
    }
}
