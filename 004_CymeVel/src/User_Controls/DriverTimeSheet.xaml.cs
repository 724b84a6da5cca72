/*
 * Builds a driver time sheet as a grid: the constructor fills in the driver name, the date range
 * and an eight-column bold header. Callers then add rows one at a time with AddRow for employee
 * time entries or AddBlankRow for empty bordered rows, and can take back the newest child with
 * RemoveLastRow. Each data row is its own Grid, built by PopulateGridRow, which asks GetFieldValue
 * for either a text block or a signature bitmap for each column name. AddRow links an entry and
 * its row grid through each other's DataContext and subscribes to PropertyChanged, so a change on
 * the entry clears and rebuilds that row. The header, blank rows and data rows all size their
 * columns the same way from _colWidths, so the columns line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using CymeVel.Tools;
using CymeVel.Model;

namespace CymeVel.User_Controls
{
    public partial class DriverTimeSheet : UserControl
    {
        DateTime _fromDate = DateTime.MinValue;
        DateTime _toDate = DateTime.MinValue;
        /// <summary>
        /// Pixel widths for the first seven columns. The eighth entry is never used as a width,
        /// because the last column is always given a star width instead; it still sets the column
        /// count for AddBlankRow.
        /// </summary>
        int[] _colWidths = { 60, 50, 50, 50, 50, 50, 50, 60 };
        string _dateText = string.Empty;

        public DriverTimeSheet(DateTime sheetDate, DateTime sheetDateTo, string driverName)
        {
            _fromDate = sheetDate;
            _toDate = sheetDateTo;
            InitializeComponent();
            this.textBlockDriver.Text = driverName;
            this._dateText = sheetDate == sheetDateTo ? sheetDate.ToShortDateString() : sheetDate.ToShortDateString() + " - " + sheetDateTo.ToShortDateString();

            this.textBlockDriversName.Text = driverName;
            // Shows one date when both ends are equal (time of day included), otherwise "from -
            // to".
            this.textBlockDateRange.Text = _fromDate == _toDate ? _fromDate.ToShortDateString() : _fromDate.ToShortDateString() + " - " + _toDate.ToShortDateString();

            int colNbr = 0;
            // These names are also the keys that GetFieldValue switches on. They must match the
            // list in PopulateGridRow and the case labels, or that column's cells stay empty.
            List<string> colNames = new List<string>() { "DATE", "BEGIN SHIFT", "BEGIN BREAK", "END BREAK", "END SHIFT", "# TRIPS", "RUN", "EMPLOYEE SIGNATURE" };
            foreach (string colName in colNames)
            {
                System.Windows.Controls.ColumnDefinition colDef = new ColumnDefinition();
                // Indexes 0 to 6 get the fixed width from _colWidths, for example index 1 gets 50.
                // Index 7, the signature column, gets a star width and fills whatever width is
                // left.
                colDef.Width = colNbr < colNames.Count() - 1 ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                _gridHeader.ColumnDefinitions.Add(colDef);

                StackPanel theStackPanel = new StackPanel();
                theStackPanel.SetValue(Grid.ColumnProperty, colNbr);
                TextBlock theTextBlock = new TextBlock();

                theTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                theTextBlock.TextWrapping = TextWrapping.Wrap;
                theTextBlock.FontWeight = System.Windows.FontWeights.Bold;
                theTextBlock.Margin = new Thickness(2);
                theTextBlock.Text = colName;
                theStackPanel.Children.Add(theTextBlock);
                _gridHeader.Children.Add(theStackPanel);
                colNbr++;
            }

        }

        /// <summary>
        /// Adds a row of empty bordered cells of the given pixel height, laid out with the same
        /// column widths as the header.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid contentGrid = new Grid();
            contentGrid.Height = height;
            int colNbr = 0;

            foreach (int colWidth in _colWidths)
            {
                ColumnDefinition colDef = new ColumnDefinition();
                colDef.Width = colNbr < _colWidths.Count() - 1 ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                contentGrid.ColumnDefinitions.Add(colDef);

                Border border = new Border();
                border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                border.SetValue(Grid.ColumnProperty, colNbr);
                contentGrid.Children.Add(border);
                colNbr++;
            }
            // The row index is the number of children already in gridContent, and one
            // RowDefinition is added per call, so the nth child added lands in row n.
            gridContent.RowDefinitions.Add(new RowDefinition());
            contentGrid.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(contentGrid);

        }

        public void AddRow(EmployeeTimeByDateExt empTime)
        {
            // After this, any change raised by the entry rebuilds its row through
            // empTime_PropertyChanged.
            empTime.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(empTime_PropertyChanged);
            Grid gridRow = new Grid();
            gridRow.DataContext = empTime;
            // This back-link lets the change handler find the row to rebuild from the sender
            // alone.
            empTime.DataContext = gridRow;
            gridRow.Height = 50;
            PopulateGridRow(gridRow, empTime);
            gridContent.RowDefinitions.Add(new RowDefinition());
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }


        /// <summary>
        /// Ignores the property name: any change rebuilds every cell of the row.
        /// </summary>
        void empTime_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            EmployeeTimeByDateExt empTime = (EmployeeTimeByDateExt)sender;
            Grid gridRow = (Grid)empTime.DataContext;
            PopulateGridRow(gridRow, empTime);
        }

        void PopulateGridRow(Grid gridRow, EmployeeTimeByDateExt employeeTime)
        {
            // Clearing first lets one method serve both the first build and later rebuilds without
            // piling up columns or cells.
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();
            int colNbr = 0;
            List<string> colNames = new List<string>() { "DATE", "BEGIN SHIFT", "BEGIN BREAK", "END BREAK", "END SHIFT", "# TRIPS", "RUN", "EMPLOYEE SIGNATURE" };
            foreach (string colName in colNames)
            {
                System.Windows.Controls.ColumnDefinition colDef = new ColumnDefinition();
                colDef.Width = colNbr < _colWidths.Count() - 1 ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(colDef);

                TextBlock tb = null;
                WriteableBitmap myImage = null;

                // Sets at most one of the two outputs. If both stay null (for example, no
                // signature image), the cell is just an empty border.
                this.GetFieldValue(employeeTime, colName, out tb, out myImage);

                Border border = new Border();
                border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                border.SetValue(Grid.ColumnProperty, colNbr);
                StackPanel tripCell = new StackPanel();
                border.Child = tripCell;
                // Text wins if present; otherwise the bitmap is drawn as a rectangle the size of
                // its pixel dimensions, filled with an ImageBrush.
                if (tb != null)
                {
                    tripCell.Children.Add(tb);
                }
                else if (myImage != null)
                {
                    ImageBrush tileImageBrush = new ImageBrush();
                    tileImageBrush.ImageSource = myImage;
                    Rectangle r = new Rectangle { Width = myImage.PixelWidth, Height = myImage.PixelHeight, Fill = tileImageBrush };
                    tripCell.Children.Add(r);
                }

                gridRow.Children.Add(border);
                colNbr++;
            }
        }

        /// <summary>
        /// Maps a column name to cell content. A name with no matching case leaves both outputs
        /// null.
        /// </summary>
        private void GetFieldValue(EmployeeTimeByDateExt empTime, string fieldType, out TextBlock tb, out WriteableBitmap myImage)
        {
            tb = null;
            myImage = null;

            switch (fieldType)
            {
                case "DATE":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.Date.ToShortDateString());
                    break;
                case "BEGIN SHIFT":
                    // Shift start and end use the app-wide TimeFormatString, while the break
                    // columns show the entry's own text properties.
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.ShiftStart.ToString(App.Current.TimeFormatString));
                    break;
                case "BEGIN BREAK":
                    tb = CreateTripSheetTextBlock(empTime.BreakStartText);
                    break;
                case "END BREAK":
                    tb = CreateTripSheetTextBlock(empTime.BreakEndText);
                    break;
                case "END SHIFT":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.ShiftEnd.ToString(App.Current.TimeFormatString));
                    break;
                case "# TRIPS":
                    int nbrofTrips = empTime.EmpTimeByDate.NumberOfTrips;
                    tb = CreateTripSheetTextBlock(nbrofTrips.ToString());
                    break;
                case "RUN":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.Run);
                    break;
                case "EMPLOYEE SIGNATURE":
                    if(empTime.SignatureImage != null)
                    {
                        myImage = empTime.SignatureImage;
                    }
                    else
                    {
                        myImage = null;
                    }
                    break;

            }

        }

        /// <summary>
        /// Removes only the most recently added child and leaves gridContent.RowDefinitions as it
        /// is. Throws if gridContent has no children, because the index would be -1.
        /// </summary>
        public void RemoveLastRow()
        {
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }

        /// <summary>
        /// The font size comes from the currently active trip sheet definition, so the cells follow
        /// that setting.
        /// </summary>
        private TextBlock CreateTripSheetTextBlock(string sText)
        {
            TextBlock theTextBlock = new TextBlock();
            theTextBlock.SetValue(TextBlock.MarginProperty, new Thickness(2, 2, 2, 2));
            theTextBlock.TextWrapping = TextWrapping.Wrap;
            theTextBlock.FontSize = TripSheetColDefTool.CurActiveTripSheetDef.FontSize;
            theTextBlock.VerticalAlignment = VerticalAlignment.Top;
            theTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            theTextBlock.Text = sText;
            return theTextBlock;
        }
    }
}
