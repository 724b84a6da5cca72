/*
 * Builds one printable billing-sheet page as a WPF control. The constructor fills the client and
 * funding-source header, then walks the sheet definition's columns in ColumnNumber order to build
 * column headers and a totals footer. After that, callers append trip rows with AddRow or filler
 * rows with AddBlankRow, and can drop the most recently appended row with RemoveLastRow. Each trip
 * row is built by PopulateGridRow, which asks GetFieldValue for up to two pieces of content per
 * column: text, a signature bitmap, or a small grid of per-charge or per-payment lines. The
 * header, footer and every row use the same column-width rule, so their columns line up.
 */
using SVModel;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CymeVel.Model;
using CymeVel.Tools;

namespace CymeVel.User_Controls
{
    public partial class BillingSheetPrintPage1 : UserControl
    {
        /// <summary>
        /// Start and end of the sheet's date range. PickupReqTime compares the two to decide
        /// whether request times print as a bare time or as a full date-time.
        /// </summary>
        DateTime _fromDate;
        DateTime _toDate;
        /// <summary>
        /// The layout definition used by the row builders. The constructor sets it, and AddRow,
        /// AddBlankRow and PopulateGridRow dereference it, so those calls depend on construction
        /// having finished.
        /// </summary>
        TripSheetDef _tripSheetDef = null;

        /// <summary>
        /// The totals (trips, miles, charge, paid) come in already computed and are only rounded
        /// and formatted here. fs may be null; cust and tripSheetDef are dereferenced without
        /// checks.
        /// </summary>
        public BillingSheetPrintPage1(DateTime sheetDate, DateTime sheetDateTo, Customer cust, FundingSource fs, int totalTrips, decimal totalChargeMiles, decimal totalTripMiles, decimal totalCharge, decimal totalPaid, bool includePrivateComment, TripSheetDef tripSheetDef)
        {
            this.InitializeComponent();
            this.textBlockPageHeader.Text = tripSheetDef.Heading;
            this.textBlockFooter.Text = tripSheetDef.Footing;

            this._fromDate = sheetDate;
            this._toDate = sheetDateTo;
            this._tripSheetDef = tripSheetDef;

            // A birth date of 1900-01-01 is treated the same as no date. The header gains " / DOB"
            // only when a real date exists, and the value line below applies the same test, so the
            // label and the value always agree.
            this.textBlockClientHeader.Text = "Client Name";
            if (cust.DateOfBirth.HasValue)
            {
                if (cust.DateOfBirth.Value != new DateTime(1900, 1, 1))
                    this.textBlockClientHeader.Text += " / DOB";
            }

            this.textClientName.Text = tripSheetDef.UseMailingAddress ? cust.MailingAddressTo : cust.NameSummary;
            // Example: a DOB of 1985-03-07 gives "<name> / 03-07-1985". A null DOB or the
            // 1900-01-01 date appends nothing.
            this.textClientName.Text += (cust.DateOfBirth.HasValue && cust.DateOfBirth.Value != new DateTime(1900, 1, 1)) ? " / " + cust.DateOfBirth.Value.ToString("MM-dd-yyyy") : string.Empty;

            // The client-code label collapses when the code is null or empty, but the code text is
            // still assigned, and in that case it is empty.
            this.textBlockClientCodeHeader.Visibility = string.IsNullOrEmpty(cust.ClientCode) ? Visibility.Collapsed : Visibility.Visible;
            this.textBlockClientCode.Text = cust.ClientCode;
            // UseMailingAddress switches the name, the street line and the city line together. The
            // two street parts are joined with a space and trimmed, so an empty second part leaves
            // no trailing space.
            this.textBlockCustAddress.Text = tripSheetDef.UseMailingAddress ? (cust.MailingAddress + ' ' + cust.MailingAddress1).Trim() : (cust.Address + ' ' + cust.Address1).Trim();
            // Trim strips only outer whitespace. With city, state and zip all empty, the line
            // still reads ",".
            this.textBlockCustCityStatZip.Text = tripSheetDef.UseMailingAddress ? (cust.MailingCity + ", " + cust.MailingState + " " + cust.MailingZip).Trim() : (cust.City + ", " + cust.State + " " + cust.Zip).Trim();
            // With no funding source, the text stays empty and the header collapses. The account
            // number is appended after " / " only when it is present.
            this.textBlockFundingSource.Text = fs != null ? fs.Name : string.Empty;
            this.textBlockFundingSource.Text += fs != null && !string.IsNullOrEmpty(fs.AccountNumber) ? " / " + fs.AccountNumber : string.Empty;
            this.textBlockFundingSourceHeader.Visibility = fs != null ? Visibility.Visible : Visibility.Collapsed;
            // The private comment prints only when the caller asks for it; otherwise the block is
            // cleared.
            this.textBlockPrivateComment.Text = includePrivateComment ? cust.PrivateComment : string.Empty;

            // index is the position in sorted order, not the ColumnNumber value. It is the Grid
            // column each header, footer and row cell is placed in.
            int index = 0;
            foreach (TripSheetColumn col in tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
            {
                ColumnDefinition cd = new ColumnDefinition();
                // Every column but the last takes its fixed ColWidth, and the last takes all
                // remaining width. Example: widths 80, 120, 60 give fixed 80 and 120 columns, then
                // a star column filling the rest, so the last ColWidth of 60 is ignored. The count
                // comes from ColDefList itself, which has the same length as the sorted copy.
                cd.Width = (index < tripSheetDef.ColDefList.Count - 1) ? new GridLength(col.ColWidth) : new GridLength(100, GridUnitType.Star);
                this._gridHeader.ColumnDefinitions.Add(cd);

                // The header cell stacks a bold centered title and, when present, a smaller
                // normal-weight subheader beneath it.
                StackPanel sp = new StackPanel();
                sp.SetValue(Grid.ColumnProperty, index);

                TextBlock tb = new TextBlock();
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.FontWeight = FontWeights.Bold;
                tb.Margin = new Thickness(2);
                tb.Text = col.Header;
                sp.Children.Add(tb);

                if (!string.IsNullOrEmpty(col.SubHeader))
                {
                    TextBlock tbsub = new TextBlock();
                    tbsub.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tbsub.TextWrapping = TextWrapping.Wrap;
                    tbsub.FontWeight = FontWeights.Normal;
                    tbsub.Margin = new Thickness(4);
                    tbsub.FontSize = 8;
                    tbsub.Text = col.SubHeader;
                    sp.Children.Add(tbsub);
                }

                this._gridHeader.Children.Add(sp);

                // Each footer column copies the header column's width, so totals sit directly
                // under their headers.
                ColumnDefinition cdfooter = new ColumnDefinition();
                cdfooter.Width = cd.Width;
                this._gridFooter.ColumnDefinitions.Add(cdfooter);

                // b stays null for columns that carry no total, and nothing is added to the footer
                // for them, which leaves that footer cell blank.
                Border b = null;
                string text = string.Empty;

                // Only four field types carry a total. These are the same types that show per-row
                // charges, payments or distances, so each total lands under its own column.
                switch (col.PrimaryFieldType)
                {
                    case TripSheetColumn.FieldType.TripChargeList:
                        // When the current user has HideChargeInfo set, the charge and paid totals
                        // are not drawn at all. If such a column is first, it falls through to the
                        // "TOTALS:" label below instead.
                        if (!((App)Application.Current).User.HideChargeInfo)
                        {
                            b = new Border();
                            // decimal.Round with two places uses round-half-to-even, so a total of
                            // 10.125 prints as "$10.12".
                            text = "$" + decimal.Round(totalCharge, 2).ToString();
                        }
                        break;
                    case TripSheetColumn.FieldType.TripPaidHistoryAmountList:
                        if (!((App)Application.Current).User.HideChargeInfo)
                        {
                            b = new Border();
                            text = "$" + decimal.Round(totalPaid, 2).ToString();
                        }
                        break;
                    case TripSheetColumn.FieldType.DropEstimatedDistance:
                        b = new Border();
                        // Mileage totals round to the app-wide MileagePrecision number of places.
                        // Charge miles go under the DropEstimatedDistance column and trip miles
                        // under the EstimatedDistance column.
                        text = decimal.Round(totalChargeMiles, ((App)Application.Current).MileagePrecision).ToString();
                        break;
                    case TripSheetColumn.FieldType.EstimatedDistance:
                        b = new Border();
                        text = decimal.Round(totalTripMiles, ((App)Application.Current).MileagePrecision).ToString();
                        break;
                }
                // The "TOTALS:" label goes only in the first column, and only when that column has
                // no total of its own. If the first column carries a total, no label appears
                // anywhere.
                if (b == null && index == 0)
                {
                    b = new Border();
                    text = "TOTALS:";
                }
                // Every footer cell that is drawn gets the same gray fill, a black one-unit border
                // and bold left-aligned text.
                if (b != null)
                {
                    b.SetValue(Grid.ColumnProperty, index);
                    b.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                    b.BorderThickness = new Thickness(1);
                    b.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

                    TextBlock tbtotal = new TextBlock();
                    tbtotal.TextWrapping = TextWrapping.Wrap;
                    tbtotal.Margin = new Thickness(4);
                    tbtotal.FontWeight = FontWeights.Bold;  
                    tbtotal.HorizontalAlignment = HorizontalAlignment.Left;
                    b.Child = tbtotal;
                    tbtotal.Text = text;

                    this._gridFooter.Children.Add(b);
                }
                index++;
            }
        }

        /// <summary>
        /// Appends an empty row of the given height, not the definition's RowHeight. Each cell has
        /// only a bottom border, so blank lines can pad out the page.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid gridRow = new Grid();
            gridRow.Height = height;

            int index = 0;
            foreach (TripSheetColumn col in this._tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
            {
                ColumnDefinition cd = new ColumnDefinition();
                // Uses the same width rule as the header, so blank rows stay aligned with the
                // columns.
                cd.Width = (index < _tripSheetDef.ColDefList.Count - 1) ? new GridLength(col.ColWidth) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(cd);

                Border border = new Border();
                border.SetValue(Border.BorderBrushProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 0, 1));
                border.SetValue(Grid.ColumnProperty, index);
                gridRow.Children.Add(border);

                index++;
            }
            // The row index is the child count before the add, so the first appended row lands in
            // row 0 and later rows stack in append order. This holds only while gridContent
            // contains nothing but rows appended by these methods.
            gridContent.RowDefinitions.Add(new RowDefinition());
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Appends one trip as a row. The row grid's DataContext holds the trip, and each of the
        /// trip's pickup and dropoff events gets the row grid as its DataContext.
        /// SchEvent_PropertyChanged follows that link back to the row. Both events must be
        /// non-null.
        /// </summary>
        public void AddRow(SchTrip trip)
        {
            Grid gridRow = new Grid();
            gridRow.DataContext = trip;
            trip.PickupEvent.DataContext = gridRow;
            trip.DropoffEvent.DataContext = gridRow;

            // After this, any property change on either event rebuilds this row in place, so a
            // printed row reflects edits made after it was added.
            trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
            trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;

            // Every trip row has the fixed RowHeight from the definition, whatever its content.
            gridRow.Height = this._tripSheetDef.RowHeight;
            PopulateGridRow(gridRow, trip);

            gridContent.RowDefinitions.Add(new RowDefinition());
            gridRow.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(gridRow);
        }

        /// <summary>
        /// Recovers the row from the event's DataContext and the trip from the row's DataContext,
        /// both set by AddRow. The casts throw if an event reaching here was not wired that way.
        /// </summary>
        void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Grid gridRow = (Grid)((SchEvent)sender).DataContext;
            SchTrip trip = (SchTrip)gridRow.DataContext;
            PopulateGridRow(gridRow, trip);
        }

        /// <summary>
        /// Clears the row before rebuilding it. Without this, every PropertyChanged rebuild would
        /// add a second set of columns and cells on top of the old ones.
        /// </summary>
        void PopulateGridRow(Grid gridRow, SchTrip trip)
        {
            gridRow.ColumnDefinitions.Clear();
            gridRow.Children.Clear();
            int index = 0;
            foreach (TripSheetColumn col in this._tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
            {
                ColumnDefinition cd = new ColumnDefinition();
                cd.Width = (index < _tripSheetDef.ColDefList.Count - 1) ? new GridLength(col.ColWidth) : new GridLength(100, GridUnitType.Star);
                gridRow.ColumnDefinitions.Add(cd);

                TextBlock textBlockToAdd1 = null;
                WriteableBitmap wbitmap1 = null;
                TextBlock textBlockToAdd2 = null;
                WriteableBitmap wbitmap2 = null;
                Grid borderGridChild1 = null;
                Grid borderGridChild2 = null;

                // The primary field is always fetched. The additional field is fetched only when
                // the column defines one, and its content is stacked beneath the primary content
                // in the same cell.
                GetFieldValue(trip, col.PrimaryFieldType, out textBlockToAdd1, out wbitmap1, out borderGridChild1);
                if (col.AdditionalFieldType != null)
                    GetFieldValue(trip, col.AdditionalFieldType.Value, out textBlockToAdd2, out wbitmap2, out borderGridChild2);

                // Every cell gets a full black border at row height. A field type with no output
                // still draws an empty bordered cell, which keeps the grid lines complete.
                Border border = new Border();
                border.Height = this._tripSheetDef.RowHeight;
                border.SetValue(Border.BorderBrushProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
                border.SetValue(Grid.ColumnProperty, index);
                // Dry-run trips get a partly transparent tint (alpha 125 of 255) on every cell of
                // the row, and their drop times print as "NS" in GetFieldValue.
                if (trip.IsDryRun)
                    border.SetValue(Border.BackgroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(125, 255, 69, 0)));

                StackPanel sp = new StackPanel();
                border.Child = sp;

                // GetFieldValue fills at most one of its three outputs, so this chain simply picks
                // whichever kind of content came back. When none came back, nothing is added.
                if (textBlockToAdd1 != null)
                    sp.Children.Add(textBlockToAdd1);
                else if (wbitmap1 != null)
                {
                    System.Windows.Media.ImageBrush ib1 = new System.Windows.Media.ImageBrush();
                    ib1.ImageSource = wbitmap1;
                    // The signature is drawn as a rectangle painted with the bitmap, sized to the
                    // bitmap's pixel width and height rather than to the column.
                    System.Windows.Shapes.Rectangle r1 = new System.Windows.Shapes.Rectangle { Width = wbitmap1.PixelWidth, Height = wbitmap1.PixelHeight, Fill = ib1 };
                    sp.Children.Add(r1);
                }
                else if (borderGridChild1 != null)
                    sp.Children.Add(borderGridChild1);

                if (textBlockToAdd2 != null)
                    sp.Children.Add(textBlockToAdd2);
                else if (wbitmap2 != null)
                {
                    System.Windows.Media.ImageBrush ib2 = new System.Windows.Media.ImageBrush();
                    ib2.ImageSource = wbitmap2;
                    System.Windows.Shapes.Rectangle r2 = new System.Windows.Shapes.Rectangle { Width = wbitmap2.PixelWidth, Height = wbitmap2.PixelHeight, Fill = ib2 };
                    sp.Children.Add(r2);
                }
                else if (borderGridChild2 != null)
                    sp.Children.Add(borderGridChild2);

                gridRow.Children.Add(border);

                index++;
            }
        }

        /// <summary>
        /// Resolves one field type for one trip. Each branch sets exactly one of tb, myImage or
        /// borderGridChild, or leaves all three null. All three start null, so an unmatched field
        /// type yields an empty cell.
        /// </summary>
        private void GetFieldValue(SchTrip trip, TripSheetColumn.FieldType fieldType, out TextBlock tb, out WriteableBitmap myImage, out Grid borderGridChild)
        {
            borderGridChild = null;
            tb = null;
            myImage = null;

            // The format string for the two per-row distance cases. It is read once per call even
            // when another field type is requested.
            string mileagePrecision = UtilTool.GetMileagePrecisionToString();

            switch (fieldType)
            {
                case TripSheetColumn.FieldType.AuthNumberOrCustPolicyNumber:
                    // The authorization number wins when it is non-empty; otherwise the customer's
                    // policy number is shown.
                    tb = CreateTripSheetTextBlock(!string.IsNullOrEmpty(trip.AuthorizationNumber) ? trip.AuthorizationNumber : trip.TripCustomer.PolicyNumber);
                    break;
                case TripSheetColumn.FieldType.ChargeAmount:
                    decimal? charge = trip.TripCharge;
                    // A null charge or hidden charge info yields an empty cell. Otherwise the
                    // amount is rounded half-to-even to two places and prefixed with two spaces
                    // and "$".
                    tb = CreateTripSheetTextBlock(charge != null && !((App)Application.Current).User.HideChargeInfo ? "  $" + decimal.Round(charge.Value, 2) : string.Empty);
                    break;
                case TripSheetColumn.FieldType.DropSignature:
                    // Uses the dropoff's DriverSignatureImage. The DropSipgnature case further
                    // down uses the dropoff's SignatureImage instead. A null image leaves the cell
                    // empty.
                    if (trip.DropoffEvent.DriverSignatureImage != null)
                        myImage = trip.DropoffEvent.DriverSignatureImage;
                    else
                        myImage = null;
                    break;
                case TripSheetColumn.FieldType.PickupSignature:
                    if (trip.PickupEvent.DriverSignatureImage != null)
                        myImage = trip.PickupEvent.DriverSignatureImage;
                    else
                        myImage = null;
                    break;
                case TripSheetColumn.FieldType.DropAddress:
                    tb = CreateTripSheetTextBlock(trip.DropoffEvent.EventLocation.AddressSummary);
                    break;
                case TripSheetColumn.FieldType.DropArrived:
                    // A dry run prints "NS" whether or not a time was recorded. Otherwise the
                    // arrive time is formatted with the app's TimeFormatString, or left blank when
                    // missing.
                    tb = CreateTripSheetTextBlock(!trip.IsDryRun ? (trip.DropoffEvent.ArriveDateTime == null ? string.Empty : trip.DropoffEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString)) : "NS");
                    break;
                case TripSheetColumn.FieldType.DropPerformed:
                    tb = CreateTripSheetTextBlock(!trip.IsDryRun ? (trip.DropoffEvent.PerformDateTime == null ? string.Empty : trip.DropoffEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString)): "NS");
                    break;
                case TripSheetColumn.FieldType.DropNoLaterThan:
                    tb = CreateTripSheetTextBlock(trip.DropoffEvent.NoLaterThan == null ? string.Empty : trip.DropoffEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString));
                    break;
                case TripSheetColumn.FieldType.DropEstimatedDistance:
                    // BillingSheetDistance is the per-row counterpart of the totalChargeMiles
                    // footer value.
                    tb = CreateTripSheetTextBlock(trip.BillingSheetDistance.ToString(mileagePrecision));
                    break;
                case TripSheetColumn.FieldType.EstimatedDistance:
                    // The imported distance is used only when it is greater than zero. Example:
                    // imported 0 and estimated 4.25 prints the estimated 4.25 in the mileage
                    // format.
                    tb = CreateTripSheetTextBlock((trip.ImportedDistance > 0 ? trip.ImportedDistance : trip.EstimatedDistance).ToString(mileagePrecision));
                    break;
                case TripSheetColumn.FieldType.DropStartEndMiles:
                    // Example: readings 1200 and 1215 give "1200 - 1215". With only the dropoff
                    // reading, the text starts with " - ". With only the pickup reading, just
                    // "1200" is shown.
                    string miles = trip.PickupEvent.Odometer == null ? string.Empty : trip.PickupEvent.Odometer.Value.ToString();
                    miles += trip.DropoffEvent.Odometer == null ? string.Empty : " - " + trip.DropoffEvent.Odometer.Value.ToString();
                    tb = CreateTripSheetTextBlock(miles);
                    break;
                case TripSheetColumn.FieldType.DropSipgnature:
                    if (trip.DropoffEvent.SignatureImage != null)
                        myImage = trip.DropoffEvent.SignatureImage;
                    else
                        myImage = null;
                    break;
                case TripSheetColumn.FieldType.CustomerName:
                    tb = CreateTripSheetTextBlock(trip.TripCustomer.NameSummary);
                    break;
                case TripSheetColumn.FieldType.ClientCode:
                    tb = CreateTripSheetTextBlock(trip.TripCustomer.ClientCode);
                    break;
                case TripSheetColumn.FieldType.PickupSipgnature:
                    if (trip.PickupEvent.SignatureImage != null)
                        myImage = trip.PickupEvent.SignatureImage;
                    else
                        myImage = null;
                    break;
                case TripSheetColumn.FieldType.PickupArrived:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.PerformDateTime == null ? string.Empty : trip.PickupEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                    break;
                case TripSheetColumn.FieldType.PickupAddress:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.EventLocation.AddressSummary);
                    break;
                case TripSheetColumn.FieldType.PickupPerformed:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.ArriveDateTime == null ? string.Empty : trip.PickupEvent.ArriveDateTime.Value.ToString(((App)Application.Current).TimeFormatString));
                    break;
                case TripSheetColumn.FieldType.PickupReqTime:
                    // When the sheet's from and to values are exactly equal, only the time prints,
                    // since the date is implied. For a range, the full default date-time string
                    // prints so rows from different days can be told apart.
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.ReqTime == null ? string.Empty : 
                        _fromDate == _toDate ? trip.PickupEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : trip.PickupEvent.ReqTime.Value.ToString());
                    break;
                case TripSheetColumn.FieldType.PickupSpaceType:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.SpaceType == null ? string.Empty : trip.PickupEvent.SpaceType);
                    break;
                case TripSheetColumn.FieldType.TripServiceDate:
                    tb = CreateTripSheetTextBlock(trip.ServiceDate.ToString("MM/dd/yy"));
                    break;
                case TripSheetColumn.FieldType.TripFundingSource:
                    tb = CreateTripSheetTextBlock(trip.FundingSource == null ? string.Empty : trip.FundingSource.Name);
                    break;
                case TripSheetColumn.FieldType.TripPickupComment:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.Comment);
                    break;
                case TripSheetColumn.FieldType.TripDropoffComment:
                    tb = CreateTripSheetTextBlock(trip.DropoffEvent.Comment);
                    break;
                case TripSheetColumn.FieldType.TripPickupPhone:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.Phone);
                    break;
                case TripSheetColumn.FieldType.TripDropoffPhone:
                    tb = CreateTripSheetTextBlock(trip.DropoffEvent.Phone);
                    break;
                case TripSheetColumn.FieldType.RideElevatorRequiredInd:
                    // This column is always printed blank.
                    tb = CreateTripSheetTextBlock(string.Empty);
                    break;
                case TripSheetColumn.FieldType.TripAMPMInd:
                    // Hours 0 to 11 print "AM" and 12 to 23 print "PM", so 11:59 is AM and 12:00
                    // is PM. A missing request time prints "N/A".
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.ReqTime == null ? "N/A" : trip.PickupEvent.ReqTime.Value.Hour < 12 ? "AM" : "PM");
                    break;
                case TripSheetColumn.FieldType.PickupOdometer:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.Odometer == null ? string.Empty : trip.PickupEvent.Odometer.Value.ToString());
                    break;
                case TripSheetColumn.FieldType.RightOdometer:
                    tb = CreateTripSheetTextBlock(trip.DropoffEvent.Odometer == null ? string.Empty : trip.DropoffEvent.Odometer.Value.ToString());
                    break;
                case TripSheetColumn.FieldType.TripOtherComment:
                    tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.Other) ? string.Empty : trip.Other);
                    break;
                case TripSheetColumn.FieldType.TripCaller:
                    tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.Caller) ? string.Empty : trip.Caller);
                    break;
                case TripSheetColumn.FieldType.TripLicenseNumber:
                    // Dereferences trip.TripRun directly, so a trip printed with this column is
                    // expected to have a run set. TripRunName, by contrast, checks for null.
                    tb = CreateTripSheetTextBlock(string.IsNullOrEmpty(trip.TripRun.VehicleLPNum) ? string.Empty : trip.TripRun.VehicleLPNum);
                    break;
                case TripSheetColumn.FieldType.TripChargeList:
                    // Builds a small grid with one row per TripCharges entry, in list order; a
                    // null list gives an empty grid. The name, quantity, rate and amount list
                    // columns all walk the same list the same way, so their nth lines refer to the
                    // same charge.
                    borderGridChild = new Grid();
                    if (trip.TripCharges != null)
                    {
                        int gridRowIndex = 0;
                        foreach (var tc in trip.TripCharges)
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            // With hidden charge info, a blank line is still added for each
                            // charge, so the line count still matches the name and quantity
                            // columns.
                            tbChild.Text = !((App)Application.Current).User.HideChargeInfo ? "$" + decimal.Round(tc.ExtAmount, 2) : string.Empty;
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripChargeNameList:
                    borderGridChild = new Grid();
                    if (trip.TripCharges != null)
                    {
                        int gridRowIndex = 0;
                        foreach (var tc in trip.TripCharges)
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            tbChild.Text = tc.Description;
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripChargeQtyList:
                    borderGridChild = new Grid();
                    if (trip.TripCharges != null)
                    {
                        int gridRowIndex = 0;
                        foreach (var tc in trip.TripCharges)
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            // Quantity always shows one decimal place, so 2 prints as "2.0".
                            tbChild.Text = tc.Qty.ToString("f1");
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripChargeRateList:
                    borderGridChild = new Grid();
                    if (trip.TripCharges != null)
                    {
                        int gridRowIndex = 0;
                        foreach (var tc in trip.TripCharges)
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            tbChild.Text = !((App)Application.Current).User.HideChargeInfo ? "$" + decimal.Round(tc.Rate, 2) : string.Empty;
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripPaidHistoryNoteList:
                    borderGridChild = new Grid();
                    if (trip.TripBillingHistory != null)
                    {
                        int gridRowIndex = 0;
                        // Only payment entries (full and partial) are listed. The note list
                        // includes entries without an amount, while the amount list below skips
                        // them, so the two lists can differ in length.
                        foreach (var p in trip.TripBillingHistory.Where(x => x.Type == TripBillingHistory.BillingHistoryType.FullPayment || x.Type == TripBillingHistory.BillingHistoryType.PartialPayment))
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            tbChild.Text = p.Note;
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripPaidHistoryAmountList:
                    borderGridChild = new Grid();
                    if (trip.TripBillingHistory != null)
                    {
                        int gridRowIndex = 0;
                        // The filter here additionally requires a non-null Amount.
                        foreach (var bi in trip.TripBillingHistory.Where(x => (x.Type == TripBillingHistory.BillingHistoryType.FullPayment || x.Type == TripBillingHistory.BillingHistoryType.PartialPayment) && x.Amount != null))
                        {
                            borderGridChild.RowDefinitions.Add(new RowDefinition());
                            TextBlock tbChild = new TextBlock();
                            // With hidden charge info, each payment still takes a line, but the
                            // line is blank.
                            tbChild.Text = !((App)Application.Current).User.HideChargeInfo ? "$" + decimal.Round(bi.Amount.Value, 2) : string.Empty;
                            tbChild.SetValue(Grid.RowProperty, gridRowIndex);
                            tbChild.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            tbChild.VerticalAlignment = VerticalAlignment.Top;
                            tbChild.SetValue(TextBlock.MarginProperty, new Thickness(2));
                            borderGridChild.Children.Add(tbChild);
                            gridRowIndex++;
                        }
                    }
                    break;
                case TripSheetColumn.FieldType.TripRunName:
                    tb = CreateTripSheetTextBlock(trip.TripRun != null ? trip.TripRun.RunName : string.Empty);
                    break;
                case TripSheetColumn.FieldType.TripTotPassenger:
                    // The passenger total is one plus the sum of all space-type counts. Example:
                    // counts of 2 and null give 1 + 2 + 0 = 3.
                    int addlPassengersOnTrip = GetAddlPassengers(trip.SpaceCountList);
                    int totalPassengers = 1 + addlPassengersOnTrip;
                    tb = CreateTripSheetTextBlock(totalPassengers.ToString());
                    break;
                case TripSheetColumn.FieldType.TripDriverName:
                    tb = CreateTripSheetTextBlock(trip.DriverNameSummary);
                    break;
                case TripSheetColumn.FieldType.TripVehicleCapacityType:
                    tb = CreateTripSheetTextBlock(trip.TripRun == null ? string.Empty : trip.TripRun.CapacityType);
                    break;
                case TripSheetColumn.FieldType.TripVehicleCapacityStartEnd:
                    // The run's CapacityType is shown only when the run and both its begin and end
                    // odometer readings are present; otherwise the cell stays empty.
                    if (trip.TripRun != null && trip.TripRun.OdometerBegin != null && trip.TripRun.OdometerEnd != null)
                    {
                        tb = CreateTripSheetTextBlock(trip.TripRun == null ? string.Empty : trip.TripRun.CapacityType);
                    }
                    break;
                case TripSheetColumn.FieldType.TripServiceId:
                    tb = CreateTripSheetTextBlock(trip.PickupEvent.ServiceId.ToString());
                    break;
                case TripSheetColumn.FieldType.VehicleVin:
                    var vin = trip.TripRun.VehicleVIN;
                    tb = CreateTripSheetTextBlock(vin);
                    break;
                case TripSheetColumn.FieldType.PickupLat:
                    // Coordinates print with six decimal places. Pickup uses the recorded perform
                    // position and dropoff uses the arrive position; a missing value prints blank.
                    var pickupLat = trip.PickupEvent.PerformLat == null ? string.Empty : trip.PickupEvent.PerformLat.Value.ToString("f6");
                    tb = CreateTripSheetTextBlock(pickupLat);
                    break;
                case TripSheetColumn.FieldType.PickupLon:
                    var pickupLon = trip.PickupEvent.PerformLon == null ? string.Empty : trip.PickupEvent.PerformLon.Value.ToString("f6");
                    tb = CreateTripSheetTextBlock(pickupLon);
                    break;
                case TripSheetColumn.FieldType.DropLat:
                    var dropLat = trip.DropoffEvent.ArriveLat == null ? string.Empty : trip.DropoffEvent.ArriveLat.Value.ToString("f6");
                    tb = CreateTripSheetTextBlock(dropLat);
                    break;
                case TripSheetColumn.FieldType.DropLon:
                    var dropLon = trip.DropoffEvent.ArriveLon == null ? string.Empty : trip.DropoffEvent.ArriveLon.Value.ToString("f6");
                    tb = CreateTripSheetTextBlock(dropLon);
                    break;
                case TripSheetColumn.FieldType.TripFundingSourceId:
                    var fs = string.Empty;
                    // The name is looked up in the app-wide FundingSourceDict by the customer's
                    // id. An id that is missing or not in the dictionary prints blank.
                    if (trip.TripCustomer.FundingSourceId != null && ((App)Application.Current).FundingSourceDict.ContainsKey(trip.TripCustomer.FundingSourceId.Value))
                        fs = ((App)Application.Current).FundingSourceDict[trip.TripCustomer.FundingSourceId.Value].Name;
                    fs = trip.TripCustomer.FundingSourceId == null ? string.Empty : fs;
                    tb = CreateTripSheetTextBlock(fs);
                    break;
                case TripSheetColumn.FieldType.TripAlert:
                    // The alert flag prints as the literal text "True" or "False".
                    var alert = trip.TripCustomer.Alert ? "True" : "False";
                    tb = CreateTripSheetTextBlock(alert);
                    break;
                case TripSheetColumn.FieldType.TripAddress:
                    var address = trip.TripCustomer.AddressSummary;
                    tb = CreateTripSheetTextBlock(address);
                    break;
                case TripSheetColumn.FieldType.TripBirthdate:
                    // ToShortDateString follows the current culture, unlike the fixed MM-dd-yyyy
                    // used in the page header.
                    var birthdate = trip.TripCustomer.DateOfBirth == null ? string.Empty : trip.TripCustomer.DateOfBirth.Value.ToShortDateString();
                    tb = CreateTripSheetTextBlock(birthdate);
                    break;
                case TripSheetColumn.FieldType.TripGender:
                    // Any customer whose IsMale is false prints "F".
                    var gender = trip.TripCustomer.IsMale ? "M" : "F";
                    tb = CreateTripSheetTextBlock(gender);
                    break;
                case TripSheetColumn.FieldType.TripMailingAddress:
                    var mailingAddress = trip.TripCustomer.MailingAddress;
                    tb = CreateTripSheetTextBlock(mailingAddress);
                    break;
                case TripSheetColumn.FieldType.TripIcd9CodeList:
                    var icdcodes = trip.TripCustomer.ICD9Codes;
                    tb = CreateTripSheetTextBlock(icdcodes);
                    break;
                case TripSheetColumn.FieldType.TripClientDefine1:
                    var def1 = trip.TripCustomer.ClientDefined1;
                    tb = CreateTripSheetTextBlock(def1);
                    break;
                case TripSheetColumn.FieldType.TripClientDefine2:
                    var def2 = trip.TripCustomer.ClientDefined2;
                    tb = CreateTripSheetTextBlock(def2);
                    break;
                case TripSheetColumn.FieldType.TripClientDefine3:
                    var def3 = trip.TripCustomer.ClientDefined3;
                    tb = CreateTripSheetTextBlock(def3);
                    break;
                case TripSheetColumn.FieldType.TripClientDefine4:
                    var def4 = trip.TripCustomer.ClientDefined4;
                    tb = CreateTripSheetTextBlock(def4);
                    break;
                case TripSheetColumn.FieldType.TripClientLanguageCode:
                    var code = trip.TripCustomer.LanguageCode;
                    tb = CreateTripSheetTextBlock(code);
                    break;
                case TripSheetColumn.FieldType.TripServiceDayOfWeek:
                    var dayofweek = trip.ServiceDate.DayOfWeek.ToString();
                    tb = CreateTripSheetTextBlock(dayofweek);
                    break;
                case TripSheetColumn.FieldType.TripNotificationStatus:
                    var status = trip.NotificationStatus;
                    tb = CreateTripSheetTextBlock(status);
                    break;
                case TripSheetColumn.FieldType.TripOther1:
                    var other1 = trip.Other1;
                    tb = CreateTripSheetTextBlock(other1);
                    break;
                case TripSheetColumn.FieldType.TripPhoneNumber:
                    // Reads trip.Caller, the same value the TripCaller column shows.
                    var phone = trip.Caller;
                    tb = CreateTripSheetTextBlock(phone);
                    break;
                case TripSheetColumn.FieldType.TripTypeCode:
                    var triptype = trip.TheTripType.ToString();
                    tb = CreateTripSheetTextBlock(triptype);
                    break;
                case TripSheetColumn.FieldType.TripDriverUMPIName:
                    var drivername = trip.DriverUMPI;
                    tb = CreateTripSheetTextBlock(drivername);
                    break;
            }
        }

        /// <summary>
        /// Builds the standard text cell: black, wrapping, top-left aligned, with a margin of 2.
        /// The font size comes from TripSheetColDefTool.CurActiveBillingSheetDef rather than from
        /// this page's _tripSheetDef, so that shared definition must be set before any row is
        /// built.
        /// </summary>
        private TextBlock CreateTripSheetTextBlock(string sText)
        {
            TextBlock tb = new TextBlock();

            tb.SetValue(TextBlock.MarginProperty, new Thickness(2, 2, 2, 2));
            tb.FontSize = TripSheetColDefTool.CurActiveBillingSheetDef.FontSize;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            tb.Text = sText;

            return tb;
        }

        /// <summary>
        /// Sums the space-type counts, treating a null count as 0; a null list returns 0.
        /// GetFieldValue adds one to this for the passenger total.
        /// </summary>
        private int GetAddlPassengers(List<ISpaceTypeCount> countList)
        {
            int iCount = 0;
            if (countList != null)
            {
                foreach (ISpaceTypeCount spaceTypeCount in countList)
                {
                    iCount += spaceTypeCount.Count == null ? 0 : spaceTypeCount.Count.Value;
                }
            }
            return iCount;
        }

        /// <summary>
        /// Removes the last child of gridContent, which is the row most recently appended by AddRow
        /// or AddBlankRow. Its RowDefinition stays, and because the next append takes its row index
        /// from the child count, the next row reuses the freed slot. On an empty grid, RemoveAt(-1)
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveLastRow()
        {
            this.gridContent.Children.RemoveAt(this.gridContent.Children.Count - 1);
        }
    }
}
