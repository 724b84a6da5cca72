/*
 * Renders a weekly trip sheet as a WPF user control, with the provider, driver, VIN and
 * week-ending date in the header. Trip rows are appended to gridContent one at a time, and each
 * row is a nested ten-column Grid. Nine columns have fixed pixel widths, and a final star-sized
 * column shows the trip's signature. Each row's grid holds its trip as DataContext, and the trip's
 * pickup and dropoff events hold the grid, so a PropertyChanged on either event leads back to the
 * row and redraws it. The driver signature in the header is refreshed the same way when its
 * EmployeeTrips source reports a new SignatureImage.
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
    /// Interaction logic for LogisticareTripSheetRI.xaml
    /// </summary>
    public partial class LogisticareTripSheetRI : UserControl
    {
        /// <summary>
        /// Only loads the XAML; no header values or signature are set.
        /// </summary>
        public LogisticareTripSheetRI()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The week-ending date appears in short-date form, and a null driverSig leaves the
        /// signature area as the markup defines it.
        /// </summary>
        public LogisticareTripSheetRI(string strProvider, string driverName, string vin, EmployeeTrips driverSig, DateTime weekEnding)
        {
            
            this.InitializeComponent();

            textBlockVIN.Text = vin;
            textBlockDriver.Text = driverName;
            textBlockProviderName.Text = strProvider;
            textBlockWeekending.Text = weekEnding.ToShortDateString();

            if (driverSig != null)
            {
                // The handler is attached before the first draw so that a signature arriving later
                // still replaces the empty border.
                driverSig.PropertyChanged += driverSig_PropertyChanged;
                DrawDriverSignature(driverSig);
            }
        }

        /// <summary>
        /// Each call creates a fresh Image with a minimum height of 100 in borderDriverSig. A null
        /// SignatureImage draws nothing and does not clear an image shown earlier.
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
        /// Redraws only for the SignatureImage property name; any other change notification is
        /// ignored.
        /// </summary>
        void driverSig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature(sender as EmployeeTrips);
            }
        }

        /// <summary>
        /// Adds a bordered row with no content so the ruled grid continues below the trips. The
        /// inner grid's height is fixed to the argument, and the row's own definition keeps its
        /// default size.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid gridRow = new Grid();
            gridRow.Height = height;

            // The nine values are absolute pixel widths summing to 690, and the tenth column, the
            // only star column, takes all leftover width.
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
            // Using the child count before adding places rows in order; a grid holding five
            // children puts this one in row 5.
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        public void AddRow(SchTrip trip)
        {
            Grid gridRow = new Grid();
            gridRow.DataContext = trip;

            // These back-links from the events to the row grid are what SchEvent_PropertyChanged
            // reads to rebuild the row.
            trip.PickupEvent.DataContext = gridRow;
            trip.DropoffEvent.DataContext = gridRow;
            trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
            trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;

            RowDefinition rowDef = new RowDefinition();
            // Heights outside 15 to 150 inclusive fall back to 75. A setting of 12 gives 75, and
            // 100 is kept as 100.
            var rowHeight = new GridLength(TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight >= 15.0 && TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight <= 150.0 ? TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight : 75.0);
            rowDef.Height = rowHeight;

            PopulateGridRow(gridRow, trip);

            gridContent.RowDefinitions.Add(rowDef);
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Any change on either event, whatever its name, rebuilds the row. It goes from the
        /// event's DataContext to the row grid, then from the grid's DataContext to the trip.
        /// </summary>
        private void SchEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Grid gridRow = (sender as SchEvent).DataContext as Grid;
            SchTrip trip = gridRow.DataContext as SchTrip;
            PopulateGridRow(gridRow, trip);
        }

        /// <summary>
        /// Columns and cells are cleared first, so repeated calls rebuild the row instead of
        /// stacking duplicate cells.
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
                        // Only the first letter of the space type is printed; an empty value
                        // prints nothing.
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
                        // Blank when charges are hidden for the user or the trip has no charge.
                        // Otherwise the value is rounded to two decimals with banker's rounding:
                        // 7.125 shows 7.12 and 7.135 shows 7.14.
                        textBlock.Text = CymeVel.Tools.UtilTool.GetAppReference().User.HideChargeInfo || !trip.TripCharge.HasValue ? string.Empty : Math.Round((Decimal)trip.TripCharge, 2).ToString();
                        break;
                    case 9:
                        // The pickup signature is preferred to the dropoff one. When both are
                        // missing, the image is discarded and the border stays empty.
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
        /// Removes gridContent's last child, normally the row most recently added here. An empty
        /// grid makes RemoveAt(-1) throw.
        /// </summary>
        public void RemoveLastRow()
        {
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }
    }
}
