/*
 * Builds a printable driver time sheet as a WPF control. The constructor fills the name and date
 * labels and creates an eight-column bold header. Each AddRow or AddBlankRow call then appends a
 * bordered row grid to gridContent in call order. Data rows are linked both ways to their
 * EmployeeTimeByDateExt, so a PropertyChanged event rebuilds just that row's cells from the
 * current values. All rows follow the _colWidths rule, so their columns line up with the header.
 */
using CymeVel.Model;
using CymeVel.Tools;
using SchAlgoLib;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace CymeVel.User_Controls
{
    public partial class DriverTimeSheet : UserControl
    {
        /// <summary>
        /// Pixel widths per column, in header order. Only the first seven are used as fixed widths,
        /// because the last column (index 7) is always star sized so it takes the remaining space.
        /// </summary>
        int[] _colWidths = new int[] { 60, 50, 50, 50, 50, 50, 50, 60 };
        string _dateText = String.Empty;
        DateTime _fromDate, _toDate;

        public DriverTimeSheet(DateTime sheetDate, DateTime sheetDateTo, string driverName)
        {
            _fromDate = sheetDate;
            _toDate = sheetDateTo;
            InitializeComponent();

            this.textBlockDriver.Text = driverName;
            // A single date is shown once when the from and to dates are equal; otherwise it is
            // shown as a "from - to" range.
            _dateText = sheetDate == sheetDateTo ? sheetDate.ToShortDateString() : sheetDate.ToShortDateString() + " - " + sheetDateTo.ToShortDateString();
            this.textBlockDriversName.Text = driverName;
            this.textBlockDateRange.Text = _fromDate == _toDate ? _fromDate.ToShortDateString() : _fromDate.ToShortDateString() + " - " + _toDate.ToShortDateString();
            
            //create header grid
            int colNbr = 0;
            string[] headerText = new string[]{"DATE","BEGIN SHIFT","BEGIN BREAK", "END BREAK", "END SHIFT", "# TRIPS", "RUN", "EMPLOYEE SIGNATURE"};
            foreach (var item in headerText)
            {
                ColumnDefinition col = new ColumnDefinition();
                // Columns 0 to 6 get 60, 50, 50, 50, 50, 50 and 50 pixels. When colNbr reaches 7
                // (a count of 8 minus 1) the column is star sized, the same rule the data rows
                // use, so headers align with the cells.
                col.Width = colNbr < (headerText.Count() - 1) ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                _gridHeader.ColumnDefinitions.Add(col);

                StackPanel sp = new StackPanel();
                // The panel is placed by the attached Grid.Column, so its index must match the
                // column definition just added.
                sp.SetValue(Grid.ColumnProperty, colNbr);

                TextBlock tb = new TextBlock();
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.FontWeight = FontWeights.Bold;
                tb.Margin = new Thickness(2);

                tb.Text = item.ToString();
                sp.Children.Add(tb);
                _gridHeader.Children.Add(sp);
                
                colNbr++;
            }
        }

        /// <summary>
        /// Appends an empty row of the given pixel height, with one black bordered cell per entry
        /// in _colWidths, laid out like the data rows.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid gridRow = new Grid();
            gridRow.Height = height;

            int colNbr = 0;
            foreach (var item in _colWidths)
            {
                ColumnDefinition col = new ColumnDefinition();
                col.Width = colNbr < (_colWidths.Count() - 1) ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(col);

                Border border = new Border();
                border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                border.SetValue(Grid.ColumnProperty, colNbr);
                gridRow.Children.Add(border);

                colNbr++;
            }

            this.gridContent.RowDefinitions.Add(new RowDefinition());
            // The row index is the number of children before this one is added, so rows land in
            // the order they are appended; for example, after three rows the next goes to row 3.
            gridRow.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
            this.gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Appends a 50-pixel row showing one employee day and keeps it current by subscribing to
        /// the item's PropertyChanged.
        /// </summary>
        public void AddRow(EmployeeTimeByDateExt empTime)
        {
            empTime.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(empTime_PropertyChanged);

            Grid gridRow = new Grid();
            gridRow.DataContext = empTime;
            // The back link lets the PropertyChanged handler find the row grid from the sender.
            // The item's DataContext must therefore stay this Grid, or the cast in the handler
            // fails.
            empTime.DataContext = gridRow;
            gridRow.Height = 50;
            PopulateGridRow(gridRow, empTime);

            this.gridContent.RowDefinitions.Add(new RowDefinition());
            gridRow.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
            this.gridContent.Children.Add(gridRow);

        }

        /// <summary>
        /// Rebuilds only the row bound to the changed item, using the Grid that AddRow stored in
        /// the item's DataContext.
        /// </summary>
        private void empTime_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var ser = (EmployeeTimeByDateExt)sender;
            var parentGrid = (Grid)ser.DataContext;
            var empTime = (EmployeeTimeByDateExt)parentGrid.DataContext;
            PopulateGridRow(parentGrid, ser);
        }

        private void PopulateGridRow(Grid gridRow, EmployeeTimeByDateExt employeeTime)
        {
            // Clearing first keeps repeated rebuilds from stacking duplicate columns and cells.
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();

            int colNbr = 0;
            foreach (var item in new string[] { "DATE", "BEGIN SHIFT", "BEGIN BREAK", "END BREAK", "END SHIFT", "# TRIPS", "RUN", "EMPLOYEE SIGNATURE" })
            {
                ColumnDefinition col = new ColumnDefinition();
                col.Width = colNbr < (_colWidths.Count() - 1) ? new GridLength(_colWidths[colNbr]) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(col);

                TextBlock tb = null;
                WriteableBitmap myImage = null;

                // Each column name yields either a text block or a signature bitmap. When both
                // come back null, the cell is an empty bordered box.
                GetFieldValue(employeeTime, item.ToString(), out tb, out myImage);

                Border border = new Border();
                border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                border.SetValue(Grid.ColumnProperty, colNbr);

                StackPanel sp = new StackPanel();
                border.Child = sp;
                if (tb != null)
                {
                    sp.Children.Add(tb);
                }
                else if (myImage != null)
                {
                    ImageBrush ib = new ImageBrush();
                    ib.ImageSource = myImage;
                    // The signature is drawn as a rectangle filled with the bitmap at its own
                    // pixel width and height, not scaled to the cell.
                    Rectangle rIm = new Rectangle() { Fill = ib, Width = myImage.PixelWidth, Height = myImage.PixelHeight };
                    sp.Children.Add(rIm);
                }

                gridRow.Children.Add(border);
                colNbr++;
            }
        }

        /// <summary>
        /// Maps a column name to cell content. The text columns read EmpTimeByDate fields, the two
        /// shift times use the application's TimeFormatString, and the breaks use the item's
        /// prepared text. The signature column returns the item's bitmap if it has one. A name that
        /// matches no case leaves both outputs null.
        /// </summary>
        void GetFieldValue(EmployeeTimeByDateExt empTime, string fieldType, out TextBlock tb, out WriteableBitmap myImage)
        {
            tb = null;
            myImage = null;
            switch (fieldType)
            {
                case "DATE":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.Date.ToShortDateString());
                    break;
                case "BEGIN SHIFT":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.ShiftStart.ToString(((App)Application.Current).TimeFormatString));
                    break;
                case "BEGIN BREAK":
                    tb = CreateTripSheetTextBlock(empTime.BreakStartText);
                    break;
                case "END BREAK":
                    tb = CreateTripSheetTextBlock(empTime.BreakEndText);
                    break;
                case "END SHIFT":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.ShiftEnd.ToString(((App)Application.Current).TimeFormatString));
                    break;
                case "# TRIPS":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.NumberOfTrips.ToString());
                    break;
                case "RUN":
                    tb = CreateTripSheetTextBlock(empTime.EmpTimeByDate.Run);
                    break;
                case "EMPLOYEE SIGNATURE":
                    if (empTime.SignatureImage != null)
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
        /// Removes the child added to gridContent most recently.
        /// </summary>
        public void RemoveLastRow()
        {
            this.gridContent.Children.RemoveAt(this.gridContent.Children.Count - 1);
        }

        private TextBlock CreateTripSheetTextBlock(string sText)
        {
            TextBlock tb = new TextBlock();
            tb.SetValue(TextBlock.MarginProperty, new Thickness(2, 2, 2, 2));
            tb.TextWrapping = TextWrapping.Wrap;
            // The font size comes from the trip sheet definition active when the block is created,
            // so existing rows keep their size until they are rebuilt.
            tb.FontSize = TripSheetColDefTool.CurActiveTripSheetDef.FontSize;
            tb.VerticalAlignment = VerticalAlignment.Top;
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = sText;
            return tb;
        }
    }
}
