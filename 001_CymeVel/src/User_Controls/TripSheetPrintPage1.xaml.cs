/*
 * Builds one printable trip-sheet page as a WPF user control. The constructor fills the header and
 * footer, the driver and vehicle details and the date label, draws the driver signature, and
 * builds the header grid's columns from the sheet definition's column list, sorted by column
 * number. Callers then add one row per trip with AddRow, add filler rows with AddBlankRow, and can
 * drop the newest row with RemoveLastRow. Each trip row is a nested Grid that PopulateGridRow
 * builds from GetFieldValue's text blocks or bitmaps, and rebuilds when the trip's pickup or
 * dropoff event raises PropertyChanged. The handler finds its row and trip through the DataContext
 * chain that AddRow sets up: event to row grid, and row grid to trip.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using CymeVel.Model;
using CymeVel.Tools;
using SVModel;
using System.Windows.Media.Imaging;

namespace CymeVel.User_Controls
{
  public partial class TripSheetPrintPage1 : UserControl
  {
    /// <summary>
    /// Text printed under the driver signature. It is set in the constructor before
    /// DrawDriverSignature runs, so the first drawing already has it.
    /// </summary>
    private string _dateText = string.Empty;
    /// <summary>
    /// The sheet's date bounds. GetFieldValue also reads them: when they are equal, the scheduled
    /// pickup time is printed without its date.
    /// </summary>
    private DateTime _fromDate;
    private DateTime _toDate;
    /// <summary>
    /// Keeps the signature image and its date line from being added to stackPanelSig more than
    /// once, however many SignatureImage changes arrive.
    /// </summary>
    private bool _sigAdded;
    /// <summary>
    /// Supplies the header and footer text, the column list with widths and field types, and the
    /// height of trip rows. It is read on every row build.
    /// </summary>
    private TripSheetDef _tripSheetDef;
    /// <summary>
    /// A null forRun means the sheet covers several runs. In that case the pull-out and pull-in
    /// times are not shown, and the labels use the from/to date range.
    /// </summary>
    public TripSheetPrintPage1(DateTime sheetDate, DateTime sheetDateTo, string strProvider, 
      string driverName, string vin, EmployeeTrips driverSig,
      string pullOutTime, string pullInTime, TripSheetDef tripSheetDef, NRun forRun = null)
    {
      _tripSheetDef = tripSheetDef;
      _fromDate = sheetDate;
      _toDate = sheetDateTo;
      // Must run before any named element such as textBlockFooter is touched, because those fields
      // are created by InitializeComponent.
      InitializeComponent();

      // The footer and the page header are only replaced when the definition has non-empty text.
      // Otherwise the text set in the markup stays.
      if (!string.IsNullOrEmpty(tripSheetDef.Footing))
      {
        textBlockFooter.Text = tripSheetDef.Footing;
      }
      if (!string.IsNullOrEmpty(tripSheetDef.Heading))
      {
        textBlockPageHeader.Text = tripSheetDef.Heading;
      }
      // Without a run, the pullOutTime and pullInTime arguments are ignored and a fixed
      // placeholder is shown instead.
      textBlockPullOut.Text = forRun != null ? pullOutTime : "(multiple runs)";
      textBlockPullIn.Text = forRun != null ? pullInTime : "(multiple runs)";
      textBlockVIN.Text = vin;
      textBlockDriver.Text = driverName;
      textBlockProviderName.Text = strProvider;
      if (forRun == null)
      {
        // Equal bounds give one short date, and anything else gives "from - to". The test compares
        // whole DateTime values, so two equal days with different times still print as a range.
        _dateText = sheetDate == sheetDateTo ? sheetDate.ToShortDateString() : 
          sheetDate.ToShortDateString() + " - " + sheetDateTo.ToShortDateString();
      }
      else
      {
        // For a single run, the date comes from the run's own FromDateTime, not from sheetDate.
        _dateText = forRun.FromDateTime.ToShortDateString();
      }
      textBlockDriversName.Text = driverName;
      // The handler is attached before drawing. A signature that is already there is drawn now,
      // and one that arrives later is drawn by the handler. _sigAdded keeps the two paths from
      // both adding it.
      if (driverSig != null)
      {
        driverSig.PropertyChanged += driverSig_PropertyChanged;
        DrawDriverSignature(driverSig);
      }
      if (forRun == null)
      {
        // The label and the value follow the same forRun split as _dateText. The run case prints
        // the run name joined to its start date with " - ".
        textBlockDateLable.Text = "Date Range:";
        textBlockDateRange.Text = _fromDate == _toDate ? _fromDate.ToShortDateString() :
          _fromDate.ToShortDateString() + " - " + _toDate.ToShortDateString();
      }
      else
      {
        textBlockDateLable.Text = "Run - Date:";
        textBlockDateRange.Text = forRun.RunName + " - " + forRun.FromDateTime.ToShortDateString();
      }
      var colnumber = 0;
      // Columns are sorted by ColumnNumber, so the grid order follows that number and not the list
      // order. The same sort and width rule appear in AddBlankRow and PopulateGridRow, which keeps
      // every row aligned with this header.
      foreach (TripSheetColumn tsc in _tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
      {
        var coldef = new ColumnDefinition();
        // Every column but the last gets its fixed ColWidth, and the last takes a star width to
        // fill the space left over. With four columns, indices 0 to 2 are fixed and index 3
        // stretches. The index is checked against the list's count, which the sort does not
        // change.
        coldef.Width = colnumber < _tripSheetDef.ColDefList.Count - 1 ? new GridLength(tsc.ColWidth) : new GridLength(100, GridUnitType.Star);
        _gridHeader.ColumnDefinitions.Add(coldef);
        var sp = new StackPanel();
        // Each header cell is a StackPanel in its column: a bold header, and below it an optional
        // 8-point subheader when SubHeader is non-empty.
        sp.SetValue(Grid.ColumnProperty, colnumber);
        TextBlock tb = new TextBlock();
        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        tb.TextWrapping = TextWrapping.Wrap;
        tb.FontWeight = FontWeights.Bold;
        tb.Margin = new Thickness(2);
        tb.Text = tsc.Header;
        sp.Children.Add(tb);
        if (!string.IsNullOrEmpty(tsc.SubHeader))
        {
          tb = new TextBlock();
          tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
          tb.TextWrapping = TextWrapping.Wrap;
          tb.FontWeight = FontWeights.Normal;
          tb.Margin = new Thickness(4);
          tb.FontSize = 8;
          tb.Text = tsc.SubHeader;
          sp.Children.Add(tb);
        }
        _gridHeader.Children.Add(sp);
        ++colnumber;
      }
    }

    /// <summary>
    /// Adds the signature image and the date text below it, and then sets _sigAdded. It does
    /// nothing when there is no image yet or one has already been added.
    /// </summary>
    private void DrawDriverSignature(EmployeeTrips driverSig)
    {
      if (driverSig.SignatureImage != null && !_sigAdded)
      {
        var img = new Image();
        img.SetValue(Image.SourceProperty, driverSig.SignatureImage);
        img.SetValue(MarginProperty, new Thickness(4));
        stackPanelSig.Children.Add(img);
        var tb = new TextBlock();
        tb.Text = _dateText;
        tb.SetValue(MarginProperty, new Thickness(4));
        stackPanelSig.Children.Add(tb);
        _sigAdded = true;
      }
    }
    /// <summary>
    /// Only a change to "SignatureImage" triggers drawing, and other property changes are ignored.
    /// The sender is cast to EmployeeTrips, the type that was subscribed in the constructor.
    /// </summary>
    private void driverSig_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SignatureImage")
      {
        DrawDriverSignature((EmployeeTrips)sender);
      }
    }

    /// <summary>
    /// Adds an empty row of the given height, with a black one-unit border around each column cell.
    /// It uses the same column widths as the header so the empty cells line up with it.
    /// </summary>
    public void AddBlankRow(int height)
    {
      var gridRow = new Grid();
      gridRow.Height = height;
      var colnumber = 0;
      foreach (TripSheetColumn tsc in _tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
      {
        var coldef = new ColumnDefinition();
        coldef.Width = colnumber < _tripSheetDef.ColDefList.Count - 1 ? new GridLength(tsc.ColWidth) : new GridLength(100, GridUnitType.Star);
        gridRow.ColumnDefinitions.Add(coldef);
        var border = new Border();
        border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
        border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
        border.SetValue(Grid.ColumnProperty, colnumber);
        gridRow.Children.Add(border);
        ++colnumber;
      }
      // A new RowDefinition is added, and the row takes the current child count as its Row index.
      // With three rows already present, the new one gets Row 3, the fourth definition. This
      // depends on children and row definitions growing in step.
      gridContent.RowDefinitions.Add(new RowDefinition());
      gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
      gridContent.Children.Add(gridRow);
    }
    /// <summary>
    /// Adds one bordered row per trip, at the definition's RowHeight, and keeps it updated. Any
    /// exception during setup is caught and discarded. If it happens before the row is added to
    /// gridContent, no row appears for that trip.
    /// </summary>
    public void AddRow(SchTrip trip)
    {
      try
      {
        var gridRow = new Grid();
        // The row holds the trip, and each event holds the row. This lets SchEvent_PropertyChanged
        // go from the event that changed back to the row grid and its trip without a separate
        // lookup table.
        gridRow.DataContext = trip;
        trip.PickupEvent.DataContext = gridRow;
        trip.DropoffEvent.DataContext = gridRow;
        // Any property change on either event rebuilds the whole row, so later arrive times,
        // odometers or signatures show up on the sheet.
        trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
        trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;
        gridRow.Height = _tripSheetDef.RowHeight;
        // Populated before the row is placed, so it is complete when first laid out.
        PopulateGridRow(gridRow, trip);

        gridContent.RowDefinitions.Add(new RowDefinition());
        gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
        gridContent.Children.Add(gridRow);
      }
      catch
      {
        ;
      }
    }
    void SchEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Depends on AddRow having set the event's DataContext to the row grid and the row's
      // DataContext to the trip. Without those casts the handler would throw.
      var gridRow = (Grid)((SchEvent)sender).DataContext;
      var trip = (SchTrip)gridRow.DataContext;
      PopulateGridRow(gridRow, trip);
    }
    void PickupEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var gridRow = (Grid)((SchEvent)sender).DataContext;
      var trip = (SchTrip)gridRow.DataContext;
      PopulateGridRow(gridRow, trip);
    }
    private void PopulateGridRow(Grid gridRow, SchTrip trip)
    {
      // Clearing first makes the method safe to run again on the same row. Each call rebuilds the
      // columns and cells from scratch instead of adding to them.
      gridRow.ColumnDefinitions.Clear();
      gridRow.Children.Clear();
      var colnumber = 0;
      foreach (TripSheetColumn tsc in _tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
      {
        var coldef = new ColumnDefinition();
        coldef.Width = colnumber < _tripSheetDef.ColDefList.Count - 1 ? new GridLength(tsc.ColWidth) : new GridLength(100, GridUnitType.Star);
        gridRow.ColumnDefinitions.Add(coldef);
        TextBlock tb = null;
        WriteableBitmap wb = null;
        TextBlock tb2 = null;
        WriteableBitmap wb2 = null;
        // A column has a primary field and may have an additional one. Both are stacked in the
        // same bordered cell, primary on top.
        GetFieldValue(trip, tsc.PrimaryFieldType, out tb, out wb);
        if (tsc.AdditionalFieldType != null)
        {
          GetFieldValue(trip, tsc.AdditionalFieldType.Value, out tb2, out wb2);
        }
        var border = new Border();
        border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
        border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
        border.SetValue(Grid.ColumnProperty, colnumber);
        // Dry-run trips get a translucent orange-red fill, with alpha 125 out of 255, in every
        // cell of the row.
        if (trip.IsDryRun)
        {
          border.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(125, 255, 69, 0)));
        }
        var sp = new StackPanel();
        border.Child = sp;
        // GetFieldValue sets either a text block or a bitmap, never both. A slot with neither
        // leaves that part of the cell empty.
        if (tb != null)
        {
          sp.Children.Add(tb);
        }
        else if (wb != null)
        {
          // A bitmap is shown as a Rectangle painted with an ImageBrush and sized to the bitmap's
          // pixel size. A 200×60-pixel signature becomes a 200×60 rectangle in layout units.
          var imgBrush = new ImageBrush();
          imgBrush.ImageSource = wb;
          Rectangle sigRect = new Rectangle
          {
            Width = wb.PixelWidth,
            Height = wb.PixelHeight,
            Fill = imgBrush
          };
          sp.Children.Add(sigRect);
        }
        if (tb2 != null)
        {
          sp.Children.Add(tb2);
        }
        else if (wb2 != null)
        {
          var imgBrush = new ImageBrush();
          imgBrush.ImageSource = wb2;
          Rectangle sigRect = new Rectangle
          {
            Width = wb2.PixelWidth,
            Height = wb2.PixelHeight,
            Fill = imgBrush
          };
          sp.Children.Add(sigRect);
        }
        gridRow.Children.Add(border);
        ++colnumber;
      }
    }
    /// <summary>
    /// Maps one field type of a trip to a cell value: a text block for text, or a bitmap for
    /// signature images. Both outputs start as null. Any type with no case, and
    /// FactoredInDwellTimes, leave both null, which gives an empty cell.
    /// </summary>
    private void GetFieldValue(SchTrip trip, TripSheetColumn.FieldType fieldType, out TextBlock tb, out WriteableBitmap myImage)
    {
      tb = null;
      myImage = null;
      // The format string used for the two distance fields below.
      var precisionFormat = UtilTool.GetMileagePrecisionToString();
      switch (fieldType)
      {
        case TripSheetColumn.FieldType.AuthorizationNumber:
          // Falls back to the customer's policy number when the trip has no authorization number.
          var authnum = !string.IsNullOrEmpty(trip.AuthorizationNumber) ? trip.AuthorizationNumber : trip.TripCustomer.PolicyNumber;
          tb = CreateTripSheetTextBlock(authnum);
          break;
        case TripSheetColumn.FieldType.SeatType:// chargekey
          // Left blank when there is no charge or the current user has HideChargeInfo set.
          // Otherwise it is two spaces, "$", and the value rounded to two places with
          // decimal.Round's default half-to-even rule, so 12.345 prints as 12.34.
          var charge = trip.TripCharge == null || ((App)Application.Current).User.HideChargeInfo ? string.Empty : "  $" + decimal.Round(trip.TripCharge.Value, 2).ToString();
          tb = CreateTripSheetTextBlock(charge);
          break;
        case TripSheetColumn.FieldType.CustomerDropOffSig:
          // Reads the dropoff event's DriverSignatureImage. A missing image leaves myImage null
          // and the cell slot empty.
          if (trip.DropoffEvent.DriverSignatureImage != null)
          {
            myImage = trip.DropoffEvent.DriverSignatureImage;
          }
          else
          {
            myImage = null;
          }
          break;
        case TripSheetColumn.FieldType.CustomerPickupSig:
          if (trip.PickupEvent.DriverSignatureImage != null)
          {
            myImage = trip.PickupEvent.DriverSignatureImage;
          }
          else
          {
            myImage = null;
          }
          break;
        case TripSheetColumn.FieldType.DropOffAddress:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.EventLocation.AddressSummary);
          break;
        case TripSheetColumn.FieldType.DropOffArvTime:
          // For dry-run trips the dropoff arrive and perform times print "NS" instead of a time.
          // Otherwise a missing time prints as empty.
          tb = CreateTripSheetTextBlock(trip.IsDryRun ? "NS" : trip.DropoffEvent.ArriveDateTime.HasValue ? trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.DropoffPerformTime:
          tb = CreateTripSheetTextBlock(trip.IsDryRun ? "NS" : trip.DropoffEvent.PerformDateTime.HasValue ? trip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.DropOffSchTime:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.EstimatedDistance:
          // A positive imported distance wins, and zero or negative falls back to the estimated
          // distance. LoadedMiles below uses the same rule.
          tb = CreateTripSheetTextBlock(trip.ImportedDistance > 0 ? trip.ImportedDistance.ToString(precisionFormat) : trip.EstimatedDistance.ToString(precisionFormat));
          break;
        case TripSheetColumn.FieldType.LoadedMiles:
          tb = CreateTripSheetTextBlock(trip.ImportedDistance > 0 ? trip.ImportedDistance.ToString(precisionFormat) : trip.EstimatedDistance.ToString(precisionFormat));
          break;
        case TripSheetColumn.FieldType.Odometer:
          // Pickup 1000 and dropoff 1012 give "1000 - 1012". Pickup only gives "1000", and dropoff
          // only gives " - 1012" with a leading space.
          var odometer = trip.PickupEvent.Odometer.HasValue ? trip.PickupEvent.Odometer.Value.ToString() : string.Empty;
          odometer += trip.DropoffEvent.Odometer.HasValue ? " - " + trip.DropoffEvent.Odometer.Value.ToString() : string.Empty;
          tb = CreateTripSheetTextBlock(odometer);
          break;
        case TripSheetColumn.FieldType.PickupSigOrInfo:
          // This field reads the dropoff event's SignatureImage.
          if (trip.DropoffEvent.SignatureImage != null)
          {
            myImage = trip.DropoffEvent.SignatureImage;
          }
          else
          {
            myImage = null;
          }
          break;
        case TripSheetColumn.FieldType.CustomerName:
          tb = CreateTripSheetTextBlock(trip.TripCustomer.NameSummary);
          break;
        case TripSheetColumn.FieldType.CustomerID:
          tb = CreateTripSheetTextBlock(trip.TripCustomer.ClientCode);
          break;
        case TripSheetColumn.FieldType.PickupSignature:
          if (trip.PickupEvent.SignatureImage != null)
          {
            myImage = trip.PickupEvent.SignatureImage;
          }
          else
          {
            myImage = null;
          }
          break;
        case TripSheetColumn.FieldType.PickupPerformTime:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.PerformDateTime.HasValue ? trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.PickupAddress:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.EventLocation.AddressSummary);
          break;
        case TripSheetColumn.FieldType.PickUpArvTime:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.ArriveDateTime.HasValue ? trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.PickUpSchTime:
          // On a single-day sheet only the time is printed. On a multi-day sheet the full default
          // date-time string is printed, so the day stays clear.
          tb = CreateTripSheetTextBlock(!trip.PickupEvent.ReqTime.HasValue ? string.Empty :
            _fromDate == _toDate ? trip.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : trip.PickupEvent.ReqTime.Value.ToString());
          break;
        case TripSheetColumn.FieldType.Pass:// SpaceType is not the right name here
          tb = CreateTripSheetTextBlock(trip.PickupEvent.SpaceType == null ? string.Empty : trip.PickupEvent.SpaceType);
          break;
        case TripSheetColumn.FieldType.Date:// serviceid
          // Printed with a fixed two-digit month/day/year pattern, not the short date form used in
          // the page header.
          tb = CreateTripSheetTextBlock(trip.ServiceDate.ToString("MM/dd/yy"));
          break;
        case TripSheetColumn.FieldType.FundingSource:
          tb = CreateTripSheetTextBlock(trip.FundingSource == null ? string.Empty : trip.FundingSource.Name);
          break;
        case TripSheetColumn.FieldType.PickUpComments:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.Comment);
          break;
        case TripSheetColumn.FieldType.DropOffComments:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.Comment);
          break;
        case TripSheetColumn.FieldType.TripPickupPhone:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.Phone);
          break;
        case TripSheetColumn.FieldType.TripDropoffPhone:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.Phone);
          break;
        case TripSheetColumn.FieldType.ProgramName: // Program
          tb = CreateTripSheetTextBlock(string.Empty);
          break;
        case TripSheetColumn.FieldType.AM_PM:
          // An hour of 12 or more is PM, so 12:00 prints "PM" and 11:59 prints "AM". No requested
          // time prints "N/A".
          tb = CreateTripSheetTextBlock(trip.PickupEvent.ReqTime.HasValue ? (trip.PickupEvent.ReqTime.Value.Hour >= 12 ? "PM" : "AM") : "N/A");
          break;
        case TripSheetColumn.FieldType.PickupOdometer:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.Odometer.HasValue ? trip.PickupEvent.Odometer.Value.ToString() : string.Empty);
          break;
        case TripSheetColumn.FieldType.DropOffOdometer:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.Odometer.HasValue ? trip.DropoffEvent.Odometer.Value.ToString() : string.Empty);
          break;
        case TripSheetColumn.FieldType.TripOther:
          tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.Other) ? string.Empty : trip.Other);
          break;
        case TripSheetColumn.FieldType.TripCaller:
          tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.Caller) ? string.Empty : trip.Caller);
          break;
        case TripSheetColumn.FieldType.RunTailNumber:
          // No run attached gives an empty cell. Otherwise the run's VehicleLPNum is printed.
          if (trip.TripRun == null)
          {
            tb = CreateTripSheetTextBlock(string.Empty);
          }
          else
          {
            tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.TripRun.VehicleLPNum) ? string.Empty : trip.TripRun.VehicleLPNum);
          }
          break;
        case TripSheetColumn.FieldType.DriverDLNumber: // TripUnit ~ trip.DriverDLNumber
          tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.DriverDLNumber) ? string.Empty : trip.DriverDLNumber);
          break;
        case TripSheetColumn.FieldType.WillCallTime:
          tb = CreateTripSheetTextBlock(trip.WillCallTime.HasValue ? trip.WillCallTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.ServiceId:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.ServiceId.ToString());
          break;
        case TripSheetColumn.FieldType.DropGPSArTime:
          tb = CreateTripSheetTextBlock(trip.DropoffEvent.GPSArriveTime.HasValue ? trip.DropoffEvent.GPSArriveTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.PickUpGPSArTime:
          tb = CreateTripSheetTextBlock(trip.PickupEvent.GPSArriveTime.HasValue ? trip.PickupEvent.GPSArriveTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty);
          break;
        case TripSheetColumn.FieldType.TotalAdditionalPassengers:
          tb = CreateTripSheetTextBlock(trip.TotalAdditionalPassengers.ToString());
          break;
        case TripSheetColumn.FieldType.RunName:
          tb = CreateTripSheetTextBlock(trip.RunName);
          break;
        case TripSheetColumn.FieldType.IsDryRun:
          tb = CreateTripSheetTextBlock(trip.IsDryRun.ToString());
          break;
        case TripSheetColumn.FieldType.MilesDriven:
          var run = trip.TripRun;
          var miles = string.Empty;
          // Printed only when the run has both a begin and an end odometer. Begin 1420 and end
          // 1500 give "80", and anything missing gives an empty cell.
          if (run != null)
          {
            if (run.OdometerBegin.HasValue)
            {
              if (run.OdometerEnd.HasValue)
              {
                miles = (run.OdometerEnd.Value - run.OdometerBegin.Value).ToString();
              }
            }
          }
          tb = CreateTripSheetTextBlock(miles);
          break;
        case TripSheetColumn.FieldType.RunOdometerFrom:
          var run2 = trip.TripRun;
          var ftm = run2 == null || !run2.OdometerBegin.HasValue ? string.Empty : run2.OdometerBegin.Value.ToString();
          tb = CreateTripSheetTextBlock(ftm);
          break;
        case TripSheetColumn.FieldType.RunOdometerTo:
          var run3 = trip.TripRun;
          var fto = run3 == null || !run3.OdometerEnd.HasValue ? string.Empty : run3.OdometerEnd.Value.ToString();
          tb = CreateTripSheetTextBlock(fto);
          break;
        case TripSheetColumn.FieldType.VehicleVin:
          var run4 = trip.TripRun;
          tb = CreateTripSheetTextBlock(run4 != null && !string.IsNullOrEmpty(run4.VehicleVIN) ? run4.VehicleVIN : string.Empty);
          break;
        case TripSheetColumn.FieldType.PickupPerformLatitude:
          // "f6" prints six decimal places, so 40.1234567 prints as "40.123457". The other three
          // coordinate fields below use the same format.
          var pickupPerfLatitude = trip.PickupEvent.PerformLat.HasValue ? trip.PickupEvent.PerformLat.Value.ToString("f6") : string.Empty;
          tb = CreateTripSheetTextBlock(pickupPerfLatitude);
          break;
        case TripSheetColumn.FieldType.PickupPerformLongitude:
          var pickupPerfLongitude = trip.PickupEvent.PerformLon.HasValue ? trip.PickupEvent.PerformLon.Value.ToString("f6") : string.Empty;
          tb = CreateTripSheetTextBlock(pickupPerfLongitude);
          break;
        case TripSheetColumn.FieldType.DropArriveLatitude:
          var dropArrLatitude = trip.DropoffEvent.ArriveLat.HasValue ? trip.DropoffEvent.ArriveLat.Value.ToString("f6") : string.Empty;
          tb = CreateTripSheetTextBlock(dropArrLatitude);
          break;
        case TripSheetColumn.FieldType.DropArriveLongitude:
          var dropArrLongitude = trip.DropoffEvent.ArriveLon.HasValue ? trip.DropoffEvent.ArriveLon.Value.ToString("f6") : string.Empty;
          tb = CreateTripSheetTextBlock(dropArrLongitude);
          break;
        case TripSheetColumn.FieldType.CustomerFundingSource:
          var cfs = string.Empty;
          // The name comes from the app-wide FundingSourceDict. An id with no entry in that
          // dictionary, or no id at all, gives an empty cell.
          if (trip.TripCustomer.FundingSourceId.HasValue && ((App)Application.Current).FundingSourceDict.ContainsKey(trip.TripCustomer.FundingSourceId.Value))
          {
            cfs = ((App)Application.Current).FundingSourceDict[trip.TripCustomer.FundingSourceId.Value].Name;
          }
          var custFundSource = trip.TripCustomer.FundingSourceId.HasValue ? cfs : string.Empty;
          tb = CreateTripSheetTextBlock(custFundSource);
          break;
        case TripSheetColumn.FieldType.CustomerAlert:
          var alert = trip.TripCustomer.Alert ? "True" : "False";
          tb = CreateTripSheetTextBlock(alert);
          break;
        case TripSheetColumn.FieldType.CustomerLocationSummary:
          var locationSum = trip.TripCustomer.AddressSummary;
          tb = CreateTripSheetTextBlock(locationSum);
          break;
        case TripSheetColumn.FieldType.CustomerDateOfBirth:
          // A birth date equal to this value is printed blank, the same as a missing one.
          var dob = new DateTime(1900, 1, 1);
          var custDob = trip.TripCustomer.DateOfBirth.HasValue ? (trip.TripCustomer.DateOfBirth.Value == dob ? string.Empty : trip.TripCustomer.DateOfBirth.Value.ToShortDateString()) : string.Empty;
          tb = CreateTripSheetTextBlock(custDob);
          break;
        case TripSheetColumn.FieldType.CustomerMaleOrFemale:
          // Any customer with IsMale false prints "F".
          var male = trip.TripCustomer.IsMale ? "M" : "F";
          tb = CreateTripSheetTextBlock(male);
          break;
        case TripSheetColumn.FieldType.CustomerMailingAddress:
          var mailAddress = trip.TripCustomer.MailingAddress;
          tb = CreateTripSheetTextBlock(mailAddress);
          break;
        case TripSheetColumn.FieldType.CustomerICD9Codes:
          var icd9Codes = trip.TripCustomer.ICD9Codes;
          tb = CreateTripSheetTextBlock(icd9Codes);
          break;
        case TripSheetColumn.FieldType.CustomerCustomDefined1:
          var custDef1 = trip.TripCustomer.ClientDefined1;
          tb = CreateTripSheetTextBlock(custDef1);
          break;
        case TripSheetColumn.FieldType.CustomerCustomDefined2:
          var custDef2 = trip.TripCustomer.ClientDefined2;
          tb = CreateTripSheetTextBlock(custDef2);
          break;
        case TripSheetColumn.FieldType.CustomerCustomDefined3:
          var custDef3 = trip.TripCustomer.ClientDefined3;
          tb = CreateTripSheetTextBlock(custDef3);
          break;
        case TripSheetColumn.FieldType.CustomerCustomDefined4:
          var custDef4 = trip.TripCustomer.ClientDefined4;
          tb = CreateTripSheetTextBlock(custDef4);
          break;
        case TripSheetColumn.FieldType.CustomerLanguageCode:
          var langCode = trip.TripCustomer.LanguageCode;
          tb = CreateTripSheetTextBlock(langCode);
          break;
        case TripSheetColumn.FieldType.ServiceDayOfWeek:
          var servDayofWeek = trip.ServiceDate.DayOfWeek.ToString();
          tb = CreateTripSheetTextBlock(servDayofWeek);
          break;
        case TripSheetColumn.FieldType.NotificationStatus:
          var notifyStatus = trip.NotificationStatus;
          tb = CreateTripSheetTextBlock(notifyStatus);
          break;
        case TripSheetColumn.FieldType.TripOther1:
          var tripOther1 = trip.Other1;
          tb = CreateTripSheetTextBlock(tripOther1);
          break;
        case TripSheetColumn.FieldType.PickupComment:
          // This field prints the trip's Caller value, the same value the TripCaller case prints.
          var tripCaller = trip.Caller;
          tb = CreateTripSheetTextBlock(tripCaller);
          break;
        case TripSheetColumn.FieldType.TheTripType:
          var theTripType = trip.TheTripType.ToString();
          tb = CreateTripSheetTextBlock(theTripType);
          break;
        case TripSheetColumn.FieldType.FactoredInDwellTimes:
          break;
        case TripSheetColumn.FieldType.IsCanceled:
          var isCanceled = trip.IsCanceled.ToString();
          tb = CreateTripSheetTextBlock(isCanceled);
          break;
        case TripSheetColumn.FieldType.IsCalendarTrip:
          var isCal = trip.IsCalendarTrip.ToString();
          tb = CreateTripSheetTextBlock(isCal);
          break;
        case TripSheetColumn.FieldType.IsWillCall:
          var isWillCall = trip.IsWillCall.ToString();
          tb = CreateTripSheetTextBlock(isWillCall);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationLocationName:
          var pickUpLocLocationName = trip.PickupEvent.EventLocation.LocationName;
          tb = CreateTripSheetTextBlock(pickUpLocLocationName);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationAddress:
          var pickUpAddress = trip.PickupEvent.EventLocation.Address;
          tb = CreateTripSheetTextBlock(pickUpAddress);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationAddress1:
          var pickUpAddress2 = trip.PickupEvent.EventLocation.Address1;
          tb = CreateTripSheetTextBlock(pickUpAddress2);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationCity:
          var pickUpCity = trip.PickupEvent.EventLocation.City;
          tb = CreateTripSheetTextBlock(pickUpCity);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationState:
          var pickUpState = trip.PickupEvent.EventLocation.State;
          tb = CreateTripSheetTextBlock(pickUpState);
          break;
        case TripSheetColumn.FieldType.PickupEventLocationZip:
          var pickUpZip = trip.PickupEvent.EventLocation.Zip;
          tb = CreateTripSheetTextBlock(pickUpZip);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationLocationName:
          var dropOffLocLocationName = trip.DropoffEvent.EventLocation.LocationName;
          tb = CreateTripSheetTextBlock(dropOffLocLocationName);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationAddress:
          var dropOffAddress = trip.DropoffEvent.EventLocation.Address;
          tb = CreateTripSheetTextBlock(dropOffAddress);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationAddress1:
          var dropOffAddress2 = trip.DropoffEvent.EventLocation.Address1;
          tb = CreateTripSheetTextBlock(dropOffAddress2);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationCity:
          var dropOffCity = trip.DropoffEvent.EventLocation.City;
          tb = CreateTripSheetTextBlock(dropOffCity);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationState:
          var dropOffState = trip.DropoffEvent.EventLocation.State;
          tb = CreateTripSheetTextBlock(dropOffState);
          break;
        case TripSheetColumn.FieldType.DropoffEventLocationZip:
          var dropOffZip = trip.DropoffEvent.EventLocation.Zip;
          tb = CreateTripSheetTextBlock(dropOffZip);
          break;
        case TripSheetColumn.FieldType.PayeeFundingSource:
          var payeefundingSource = trip.PayeeFundingSource == null ? string.Empty : trip.PayeeFundingSource.Name;
          tb = CreateTripSheetTextBlock(payeefundingSource);
          break;
        case TripSheetColumn.FieldType.PayeeTripCharge:
          // Rounded with AwayFromZero, unlike the TripCharge case above, so 12.345 prints "12.35".
          // A null charge prints empty.
          var payeeCharge = trip.PayeeTripCharge != null ? decimal.Round(trip.PayeeTripCharge.Value, 2, MidpointRounding.AwayFromZero).ToString() : string.Empty;
          tb = CreateTripSheetTextBlock(payeeCharge);
          break;
        case TripSheetColumn.FieldType.TripCreationDateTime:
          var creationDate = trip.CreDateTime.ToString();
          tb = CreateTripSheetTextBlock(creationDate);
          break;
        case TripSheetColumn.FieldType.DriverName:
          var driverName = trip.DriverNameSummary;
          tb = CreateTripSheetTextBlock(driverName);
          break;
        case TripSheetColumn.FieldType.None:// Driver UMPI 
          // This field type prints the trip's DriverUMPI.
          var unit = trip.DriverUMPI;
          tb = CreateTripSheetTextBlock(unit);
          break;
      }
    }

    /// <summary>
    /// Removes the most recently added row grid. Its RowDefinition stays. On an empty content grid,
    /// RemoveAt(-1) throws ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveLastRow()
    {
      gridContent.Children.RemoveAt(gridContent.Children.Count -1);
    }

    /// <summary>
    /// Shared style for every text cell: wrapping, top-left aligned, with a 2-unit margin. The font
    /// size is read from TripSheetColDefTool.CurActiveTripSheetDef, not from this page's
    /// _tripSheetDef.
    /// </summary>
    private TextBlock CreateTripSheetTextBlock(string sText)
    {
      var tb = new TextBlock();
      tb.SetValue(MarginProperty, new Thickness(2, 2, 2, 2));
      tb.TextWrapping = TextWrapping.Wrap;
      tb.FontSize = TripSheetColDefTool.CurActiveTripSheetDef.FontSize;
      tb.VerticalAlignment = VerticalAlignment.Top;
      tb.HorizontalAlignment = HorizontalAlignment.Left;
      tb.Text = sText;
      return tb;
    }
  }
}
