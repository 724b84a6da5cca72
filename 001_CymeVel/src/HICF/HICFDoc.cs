/*
 * Fills in a paper claim form from a trip, its funding source, the customer and the trip's
 * charges, and renders the form as a WPF canvas, a BitmapSource or a GDI+ Bitmap. Every field is a
 * positioned PrintPageText whose text starts as an initializer value; the main constructor
 * overwrites that text and builds one charge row per trip charge. WriteToCanvas is the single
 * drawing path. It adds every field, then the signature image, then the charge rows. The bitmap
 * methods build on that by measuring, rendering and re-encoding the canvas. The parameterless
 * constructor keeps every initializer text and adds six rows built from an index only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using CymeVel.SVServiceReference;
using SVModel;
using CymeVel.Model;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace CymeVel.HICF
{
    public class HICFDoc
    {
        /// <summary>
        /// FAR_LEFT and MIDDLE_LEFT are the two left edges used by the form's left and right
        /// columns, so most fields in a column share one of them.
        /// </summary>
        const double FAR_LEFT = .3875;
        const double MIDDLE_LEFT = 5.25;
        const double VERT_LINE_HEIGHT = .375;

        /// <summary>
        /// These four lines form the funding source address block at the top of the right column.
        /// Its lines sit 0.18 apart, which the Address1 fallback in the constructor depends on.
        /// </summary>
        PrintPageText _fundingSourceNameTop = new PrintPageText("SAMPLE BROKER", MIDDLE_LEFT, .18);
        PrintPageText _fundingSourceNameTopAddress = new PrintPageText("PO BOX 100", MIDDLE_LEFT, .36);
        PrintPageText _fundingSourceNameTopAddress1 = new PrintPageText("SUITE 233", MIDDLE_LEFT, .54);
        PrintPageText _fundingSourceNameTopCityStateZip = new PrintPageText("LOS ANGELES, CA 45442", MIDDLE_LEFT, .72);

        /// <summary>
        /// The patient block appears twice, once in the left column and once in the right. The
        /// constructor gives each pair (fields ending in 1 and 2, or with no suffix and 2) the same
        /// value.
        /// </summary>
        PrintPageText _patientName1 = new PrintPageText("Lastname, Firstname, Middle", FAR_LEFT, 1.75);
        PrintPageText _patientAddress1 = new PrintPageText("1234 Main Street, Apt. 102", FAR_LEFT, 2.125);
        PrintPageText _patientCity1 = new PrintPageText("Phoenix", FAR_LEFT, 2.4);
        PrintPageText _patientState1 = new PrintPageText("AZ", 2.8, 2.4);
        PrintPageText _patientZipCode = new PrintPageText("85255", FAR_LEFT, 2.775);
        PrintPageText _patientPhone1 = new PrintPageText("555-555-0100", 1.75, 2.775);
        PrintPageText _patientDOBMonth = new PrintPageText("12", 3.25, 1.75);
        PrintPageText _patientDOBDay = new PrintPageText("15", 3.55, 1.75);
        PrintPageText _patientDOBYear = new PrintPageText("1960", 3.875, 1.75);

        PrintPageText _insuranceId = new PrintPageText("A00000000-00", MIDDLE_LEFT, 1.4);
        /// <summary>
        /// Check box fields hold either "X" or an empty string, so an unchecked box prints nothing.
        /// </summary>
        PrintPageText _checkBoxOther = new PrintPageText("X", 4.7, 1.45);
        PrintPageText _checkBoxOutsideLab = new PrintPageText("X", 5.9, 6.2);
        PrintPageText _checkBoxMale = new PrintPageText("X", 4.425, 1.8);
        PrintPageText _checkBoxFemale = new PrintPageText("X", 4.875, 1.8);

        PrintPageText _patientName2 = new PrintPageText("Lastname, Firstname, Middle", MIDDLE_LEFT, 1.75);
        PrintPageText _patientAddress2 = new PrintPageText("1234 Main Street, Apt. 102", MIDDLE_LEFT, 2.125);
        PrintPageText _patientCity2 = new PrintPageText("Phoenix", MIDDLE_LEFT, 2.4);
        PrintPageText _patientState2 = new PrintPageText("AZ", 7.7, 2.4);
        PrintPageText _patientZipCode2 = new PrintPageText("85255", MIDDLE_LEFT, 2.775);
        PrintPageText _patientPhone2 = new PrintPageText("555-555-0100", 6.75, 2.775);
        PrintPageText _patientDOBMonth2 = new PrintPageText("12", MIDDLE_LEFT, 3.525);
        PrintPageText _patientDOBDay2 = new PrintPageText("15", 5.8, 3.525);
        PrintPageText _patientDOBYear2 = new PrintPageText("1960", 6.125, 3.525);


        PrintPageText _checkBoxSelf = new PrintPageText("X", 3.50, 2.125);
        PrintPageText _checkEmployment = new PrintPageText("X", 4.350, 3.5);
        PrintPageText _checkAuto = new PrintPageText("X", 4.350, 3.8);
        PrintPageText _checkOtherAccident = new PrintPageText("X", 4.350, 4.125);


        PrintPageText _fundingSourceName = new PrintPageText("Sample Health Insurer", FAR_LEFT, 4.5);
        PrintPageText _fundingSourceName1 = new PrintPageText("Sample Health Insurer", MIDDLE_LEFT, 4.125);
        PrintPageText _onFile = new PrintPageText("ON FILE", 1.2, 5.125);
        PrintPageText _onFile1 = new PrintPageText("ON FILE", 6.0, 5.125);
        PrintPageText _diagnosisCode = new PrintPageText("799.9", 0.5, 6.5);
        PrintPageText _authNumber = new PrintPageText("A-1234", MIDDLE_LEFT, 6.75);
        PrintPageText _fedId = new PrintPageText("00-0000000", FAR_LEFT, 9.5);
        PrintPageText _einCheck = new PrintPageText("X", 2.125, 9.5);
        PrintPageText _patientAccountNum = new PrintPageText("9632", 2.5, 9.5);
        PrintPageText _acceptAssignmentCheck = new PrintPageText("X", 4.0, 9.5);
        PrintPageText _totalChargeDollar = new PrintPageText("25", 5.75, 9.5);
        PrintPageText _totalChargeCent = new PrintPageText("16", 6.0625, 9.5);
        PrintPageText _totalAmountPaid = new PrintPageText("0 00", 6.825, 9.5);
        PrintPageText _ballanceDueDollar = new PrintPageText("25", 7.5875, 9.5);
        PrintPageText _ballanceDueCent = new PrintPageText("16", 7.9375, 9.5);

        PrintPageText _apptAddress = new PrintPageText("1221 Medical Center Dr.", 2.5, 9.8125);
        PrintPageText _apptAddress1 = new PrintPageText("Suite 12", 2.5, 9.95);
        PrintPageText _apptCityStateZip = new PrintPageText("Phoenix, AZ 85255", 2.5, 10.0875);

        PrintPageText _npi1 = new PrintPageText("0000000000", 2.5, 10.2950);
        PrintPageText _npi2 = new PrintPageText("0000000000", MIDDLE_LEFT, 10.2950);
        PrintPageText _accessNum1 = new PrintPageText("000000", 3.75, 10.2950);
        PrintPageText _accessNum2 = new PrintPageText("000000", 6.5, 10.2950);

        PrintPageText _clientName = new PrintPageText("GalbeVan Client", MIDDLE_LEFT, 9.8125);
        PrintPageText _clientAddress = new PrintPageText("1212 Business St", MIDDLE_LEFT, 9.95);
        PrintPageText _clientCityStateZip = new PrintPageText("Mesa, AZ 85255", MIDDLE_LEFT, 10.0875);
        PrintPageText _clientPhone = new PrintPageText("555-555-0101", 6.75, 9.70);
        PrintPageText _sigDate = new PrintPageText("5/3/2010", 1.625, 10.295);
        System.Windows.Controls.Image _sigImage = null;
        /// <summary>
        /// Holds the raw signature bytes rather than a stream. WriteToCanvas decodes them again for
        /// each canvas it builds.
        /// </summary>
        byte[] _imageMemoryStream = null;
        /// <summary>
        /// Only the position of this field is used: it places the signature image, and its text
        /// stays empty.
        /// </summary>
        PrintPageText _sigPosText = new PrintPageText(string.Empty, FAR_LEFT, 10.125);


        /// <summary>
        /// The charge rows are drawn after every other field and the signature, in the order they
        /// were added.
        /// </summary>
        private List<HICFChargeRow> _chargeRowList = new List<HICFChargeRow>();


        #region Constructors

        /// <summary>
        /// Generate a HICFDoc for the specified trip, funding source, customer and trip charges
        /// </summary>
        /// <param name="hicfValues"></param>
        /// <param name="myTrip"></param>
        /// <param name="fundingSource"></param>
        /// <param name="myCust"></param>
        /// <param name="tripCharges"></param>
        public HICFDoc(HICFAValues hicfValues, SchTrip myTrip, FundingSource fundingSource,
                        Customer myCust, ObservableCollection<TripCharge> tripCharges)
        {

            // Totals the extended amount of every charge, which feeds both the total charge and
            // balance due boxes. A trip with no charges gives zero dollars and "00" cents.
            decimal totalCharge = 0;
            // Row indexes run 0, 1, 2 in charge order. A null funding source gives null as both
            // the default place of service and the default procedure code for every row.
            int rowIndex = 0;
            foreach (TripCharge charge in tripCharges)
            {
                //summing up the total charges
                totalCharge += Convert.ToDecimal(Convert.ToDecimal(charge.ExtAmount));

                //build a submission row
                _chargeRowList.Add(new HICFChargeRow(rowIndex++, charge, hicfValues, myTrip.ServiceDate, fundingSource?.DefaultPOS, fundingSource?.DefaultProcedureCode));
            }


            //The outside lab is only checked for a single client
            _checkBoxOutsideLab.Text = ((App)(System.Windows.Application.Current)).User.SVClientId == 78
                ? "X" : string.Empty;

            //the date changed from 799.9 to R68.89 on 1 Oct 2015, but 799.9 is still a valid diagnosis code, so we'll do that if they have a custom code entered.
            string defaultDiag = myTrip.ServiceDate < new DateTime(2015, 10, 1) ?
                "799.9" : "R68.89";
            // A non-empty Contact2MiddleName on the funding source overrides the date-based
            // default. If there is no funding source, or that field is empty, the code chosen by
            // service date is used.
            _diagnosisCode.Text = (fundingSource == null || string.IsNullOrEmpty(fundingSource.Contact2MiddleName)) ? defaultDiag : fundingSource.Contact2MiddleName;

            #region Text Blocks
            // Gets the customer id here, but the account field is given the client code again
            // further down, after the funding source block.
            _patientAccountNum.Text = myTrip.TripCustomer.CustomerId.ToString();
            _acceptAssignmentCheck.Text = ((hicfValues.AcceptAssignmentYes)) ? "X" : string.Empty;
            _accessNum2.Text = _accessNum1.Text = hicfValues.AccessNum;
            _apptAddress.Text = myTrip.DropoffEvent.EventLocation.Address;
            _apptAddress1.Text = myTrip.DropoffEvent.EventLocation.Address1;
            // Joins with bare commas, so for example "Phoenix", "AZ", "85255" prints as
            // "Phoenix,AZ,85255".
            _apptCityStateZip.Text = myTrip.DropoffEvent.EventLocation.City + "," + myTrip.DropoffEvent.EventLocation.State + "," + myTrip.DropoffEvent.EventLocation.Zip;
            _authNumber.Text = myTrip.AuthorizationNumber;
            int dollarAmt;
            int centAmt;
            // Splits the total into whole dollars and cents, which print in separate boxes. For
            // 25.16, dollars is 25 and cents is 16. "D2" pads cents, so 0.05 prints as "05".
            ParseDollarAmount(totalCharge, out dollarAmt, out centAmt);
            _totalChargeCent.Text = _ballanceDueCent.Text = centAmt.ToString("D2");
            _totalChargeDollar.Text = _ballanceDueDollar.Text = dollarAmt.ToString();
            _checkAuto.Text = (hicfValues.AutoAccidentNo) ? "X" : string.Empty;
            // Both sex boxes are cleared first, then at most one is marked. A customer who is
            // neither IsFemale nor IsMale leaves both boxes blank.
            _checkBoxFemale.Text = string.Empty;
            _checkBoxMale.Text = string.Empty;
            if (myCust.IsFemale)
            {
                _checkBoxFemale.Text = "X";
            }
            else if (myCust.IsMale)
            {
                _checkBoxMale.Text = "X";
            }
            _checkBoxOther.Text = (hicfValues.OtherAccidentNo) ? "X" : string.Empty;
            _checkBoxSelf.Text = hicfValues.PatientRelationshipSelf ? "X" : string.Empty;
            _checkEmployment.Text = (hicfValues.IncludeEmployementNo) ? "X" : string.Empty;
            _checkOtherAccident.Text = hicfValues.OtherAccidentNo ? "X" : string.Empty;
            _clientAddress.Text = hicfValues.Address.Address;
            // The zip is appended only when present: "Mesa", "AZ", "85255" gives "Mesa, AZ 85255",
            // and an empty zip gives "Mesa, AZ".
            _clientCityStateZip.Text = hicfValues.Address.City + ", " + hicfValues.Address.State +
                (String.IsNullOrEmpty(hicfValues.Address.Zip) ? string.Empty : " " + hicfValues.Address.Zip);
            _clientPhone.Text = hicfValues.Address.Phone;
            _clientName.Text = hicfValues.CompanyName;
            // The EIN box is always checked, whatever value FederalTaxId holds.
            _einCheck.Text = "X";
            _fedId.Text = hicfValues.FederalTaxId;
            // The early null branch for the diagnosis code shows fundingSource may be null; the
            // row building above allows for that as well.
            if (fundingSource != null)
            {
                _fundingSourceNameTop.Text = _fundingSourceName.Text = _fundingSourceName1.Text = fundingSource.Name;
                _fundingSourceNameTopAddress.Text = fundingSource.AddressLocation.Address;
                _fundingSourceNameTopAddress1.Text = fundingSource.AddressLocation.Address1;
                // City and state are joined and trimmed before the zip is appended. For example
                // "Los Angeles", "CA", "45442" gives "Los Angeles, CA 45442".
                _fundingSourceNameTopCityStateZip.Text = (fundingSource.AddressLocation.City + ", " + fundingSource.AddressLocation.State).Trim() +
                    " " + fundingSource.AddressLocation.Zip;
                // When there is no second address line, a new field object holds the
                // city/state/zip line. It sits at 0.54, the slot Address1 would use, so no blank
                // line is left between the street and the city.
                if (string.IsNullOrEmpty(fundingSource.AddressLocation.Address1))
                {
                    _fundingSourceNameTopCityStateZip = new PrintPageText((fundingSource.AddressLocation.City + ", " + fundingSource.AddressLocation.State).Trim() +
                        " " + fundingSource.AddressLocation.Zip, MIDDLE_LEFT, .54);
                }
            }
            else
            {
                // Without a funding source, every funding source name and address field prints
                // "(unknown)" rather than its initializer text.
                _fundingSourceNameTop.Text = _fundingSourceName.Text = _fundingSourceName1.Text =
                    _fundingSourceNameTopAddress.Text = _fundingSourceNameTopAddress1.Text = _fundingSourceNameTopCityStateZip.Text = "(unknown)";
            }
            _insuranceId.Text = myCust.ClientCode;
            _npi1.Text = _npi2.Text = hicfValues.NPI;
            _patientAccountNum.Text = myCust.ClientCode;

            // ParseYear reduces a birth year to two digits. The 0 passed when there is no birth
            // date is never printed, because the year text is then left empty.
            int year = ParseYear(myCust.DateOfBirth.HasValue ? myCust.DateOfBirth.Value.Year : 0);

            // The second address line is appended after a comma only when present, e.g. "1234 Main
            // Street, Apt. 102".
            _patientAddress1.Text = _patientAddress2.Text = myCust.Address + (string.IsNullOrEmpty(myCust.Address1) ? string.Empty : ", " + myCust.Address1);
            _patientCity1.Text = _patientCity2.Text = myCust.City;
            // Day and month are zero padded, so the 5th of March prints as "05" and "03". A
            // missing birth date leaves both empty.
            _patientDOBDay.Text = _patientDOBDay2.Text = myCust.DateOfBirth.HasValue ? myCust.DateOfBirth.Value.Day.ToString("D2") : string.Empty;
            _patientDOBMonth.Text = _patientDOBMonth2.Text = myCust.DateOfBirth.HasValue ? myCust.DateOfBirth.Value.Month.ToString("D2") : string.Empty;
            // A birth year of 1900 is treated as no birth date and leaves the year blank.
            // Otherwise 1960 prints as "60" and 2003 prints as "03", since "D2" pads the value 3.
            _patientDOBYear.Text = _patientDOBYear2.Text = (myCust.DateOfBirth.HasValue && myCust.DateOfBirth.Value.Year != 1900) ? year.ToString("D2") : string.Empty;
            _patientName1.Text = _patientName2.Text = myCust.NameSummary;
            _patientPhone1.Text = _patientPhone2.Text = myCust.Phone;
            _patientState1.Text = _patientState2.Text = myCust.State;
            _patientZipCode.Text = _patientZipCode2.Text = myCust.Zip;
            // The signature date is the day the document is built, written in the current
            // culture's short date format.
            _sigDate.Text = DateTime.Today.ToShortDateString();
            #endregion

            // The signature bytes are kept only when present and non-empty. A null or empty array
            // leaves _imageMemoryStream null, so WriteToCanvas draws no signature.
            if (hicfValues.SignatueImageBytes != null && hicfValues.SignatueImageBytes.Length > 0)
            {
                _imageMemoryStream = hicfValues.SignatueImageBytes;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(hicfValues.SignatueImageBytes);
                image.EndInit();
                _sigImage = new System.Windows.Controls.Image();
                _sigImage.Source = image;
            }

        }

        public HICFDoc()
        {
            // Builds six rows from their index alone and leaves every field with its initializer
            // text.
            for (int i = 0; i < 6; ++i)
            {
                _chargeRowList.Add(new HICFChargeRow(i));
            }
        }

        #endregion

        #region Canvas/BitmapSource Methods


        public Canvas ToCanvasWithBackground()
        {
            // Loads the form image from the application's resources and paints it as the canvas
            // background. The canvas is sized to that image's pixel dimensions, so the fields are
            // drawn over the printed form.
            BitmapImage bitmap = new BitmapImage(new Uri("/CymeVel;component/Assets/1500form.png", UriKind.Relative));
            ImageBrush imageBrush = new ImageBrush();
            imageBrush.ImageSource = bitmap;
            Canvas myCanvas = new Canvas();
            myCanvas.Height = bitmap.PixelHeight;
            myCanvas.Width = bitmap.PixelWidth;
            myCanvas.Background = imageBrush;
            return WriteToCanvas(myCanvas);
        }

        /// <summary>
        /// Builds the canvas with no background, so only the field values, signature and charge
        /// rows appear, at the given page size.
        /// </summary>
        public Canvas ToCanvas(System.Windows.Size pageSize)
        {
            Canvas myCanvas = new Canvas();
            myCanvas.Height = pageSize.Height;
            myCanvas.Width = pageSize.Width;
            return WriteToCanvas(myCanvas);
        }

        /// <summary>
        /// The canvas is measured and arranged before rendering, since RenderTargetBitmap needs
        /// a positive size.
        /// </summary>
        public BitmapSource ToBitmapSource(System.Windows.Size pageSize)
        {
            // ToCanvas sets an explicit Width and Height. Measuring with unlimited space therefore
            // yields exactly pageSize as the desired size that ConvertToBitmapSource arranges and
            // renders.
            Canvas myCanvas = ToCanvas(pageSize);
            return ConvertToBitmapSource(myCanvas);
        }

        /// <summary>
        /// The returned Bitmap is independent of any stream, so the caller owns it and may dispose
        /// it.
        /// </summary>
        public Bitmap ToBitmap(System.Windows.Size pagesize)
        {
            BitmapSource source = ToBitmapSource(pagesize);
            return BitmapFromSource(source);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The fields are added in a fixed order, and later children draw over earlier ones where
        /// they overlap. This means the signature and charge rows are painted last, on top of any
        /// field text.
        /// </summary>
        private Canvas WriteToCanvas(Canvas myCanvas)
        {
            myCanvas.Children.Add(_fundingSourceNameTop.ToTextBlock());
            myCanvas.Children.Add(_fundingSourceNameTopAddress.ToTextBlock());
            myCanvas.Children.Add(_fundingSourceNameTopAddress1.ToTextBlock());
            myCanvas.Children.Add(_fundingSourceNameTopCityStateZip.ToTextBlock());

            myCanvas.Children.Add(_patientName1.ToTextBlock());
            myCanvas.Children.Add(_patientAddress1.ToTextBlock());
            myCanvas.Children.Add(_patientCity1.ToTextBlock());
            myCanvas.Children.Add(_patientState1.ToTextBlock());
            myCanvas.Children.Add(_patientZipCode.ToTextBlock());
            myCanvas.Children.Add(_patientPhone1.ToTextBlock());
            myCanvas.Children.Add(_patientDOBMonth.ToTextBlock());
            myCanvas.Children.Add(_patientDOBDay.ToTextBlock());
            myCanvas.Children.Add(_patientDOBYear.ToTextBlock());
            myCanvas.Children.Add(_insuranceId.ToTextBlock());
            myCanvas.Children.Add(_checkBoxOther.ToTextBlock());
            myCanvas.Children.Add(_checkBoxOutsideLab.ToTextBlock());
            myCanvas.Children.Add(_checkBoxMale.ToTextBlock());
            myCanvas.Children.Add(_checkBoxFemale.ToTextBlock());

            myCanvas.Children.Add(_patientName2.ToTextBlock());
            myCanvas.Children.Add(_patientAddress2.ToTextBlock());
            myCanvas.Children.Add(_patientCity2.ToTextBlock());
            myCanvas.Children.Add(_patientState2.ToTextBlock());
            myCanvas.Children.Add(_patientZipCode2.ToTextBlock());
            myCanvas.Children.Add(_patientPhone2.ToTextBlock());
            myCanvas.Children.Add(_patientDOBMonth2.ToTextBlock());
            myCanvas.Children.Add(_patientDOBDay2.ToTextBlock());
            myCanvas.Children.Add(_patientDOBYear2.ToTextBlock());

            myCanvas.Children.Add(_checkBoxSelf.ToTextBlock());
            myCanvas.Children.Add(_checkEmployment.ToTextBlock());
            myCanvas.Children.Add(_checkAuto.ToTextBlock());
            myCanvas.Children.Add(_checkOtherAccident.ToTextBlock());

            myCanvas.Children.Add(_fundingSourceName.ToTextBlock());
            myCanvas.Children.Add(_fundingSourceName1.ToTextBlock());
            myCanvas.Children.Add(_authNumber.ToTextBlock());
            myCanvas.Children.Add(_onFile.ToTextBlock());
            myCanvas.Children.Add(_onFile1.ToTextBlock());
            myCanvas.Children.Add(_diagnosisCode.ToTextBlock());
            myCanvas.Children.Add(_fedId.ToTextBlock());
            myCanvas.Children.Add(_einCheck.ToTextBlock());
            myCanvas.Children.Add(_patientAccountNum.ToTextBlock());
            myCanvas.Children.Add(_acceptAssignmentCheck.ToTextBlock());
            myCanvas.Children.Add(_totalChargeDollar.ToTextBlock());
            myCanvas.Children.Add(_totalChargeCent.ToTextBlock());
            myCanvas.Children.Add(_totalAmountPaid.ToTextBlock());
            myCanvas.Children.Add(_ballanceDueDollar.ToTextBlock());
            myCanvas.Children.Add(_ballanceDueCent.ToTextBlock());
            myCanvas.Children.Add(_apptAddress.ToTextBlock());
            myCanvas.Children.Add(_apptAddress1.ToTextBlock());
            myCanvas.Children.Add(_apptCityStateZip.ToTextBlock());
            myCanvas.Children.Add(_clientName.ToTextBlock());
            myCanvas.Children.Add(_clientAddress.ToTextBlock());
            myCanvas.Children.Add(_clientCityStateZip.ToTextBlock());
            myCanvas.Children.Add(_clientPhone.ToTextBlock());
            myCanvas.Children.Add(_npi1.ToTextBlock());
            myCanvas.Children.Add(_npi2.ToTextBlock());
            myCanvas.Children.Add(_accessNum1.ToTextBlock());
            myCanvas.Children.Add(_accessNum2.ToTextBlock());
            myCanvas.Children.Add(_sigDate.ToTextBlock());

            if (this._imageMemoryStream != null)
            {
                // A new BitmapImage and Image element is created for every canvas, because a WPF
                // element can belong to only one visual parent. This lets the same document be
                // rendered more than once.
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(_imageMemoryStream);
                image.EndInit();
                System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                img.Source = image;
                // Places the signature image at the top-left position of _sigPosText.
                Canvas.SetTop(img, _sigPosText.Top);
                Canvas.SetLeft(img, _sigPosText.Left);
                myCanvas.Children.Add(img);
            }

            foreach (HICFChargeRow row in _chargeRowList)
            {
                // Each row adds its own elements to the canvas.
                row.AddToCanvans(myCanvas);
            }

            return myCanvas;
        }

        private BitmapSource ConvertToBitmapSource(UIElement element)
        {
            // Layout must run before rendering. Without it, RenderSize stays zero and the
            // RenderTargetBitmap below cannot be created.
            element.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new System.Windows.Rect(element.DesiredSize));
            // The bitmap is 96 DPI, so one pixel equals one device-independent unit, and
            // fractional sizes are truncated by the int casts. For example, a width of 816.7 gives
            // 816 pixels.
            var target = new RenderTargetBitmap((int)element.RenderSize.Width, (int)element.RenderSize.Height, 96, 96, PixelFormats.Pbgra32);
            // Drawing the element through a VisualBrush into a rectangle at (0,0) puts its content
            // at the bitmap origin, whatever offset the element itself carries.
            var brush = new VisualBrush(element);
            var visual = new DrawingVisual();
            var drawingContext = visual.RenderOpen();
            drawingContext.DrawRectangle(brush, null, new System.Windows.Rect(new System.Windows.Point(0, 0),
                new System.Windows.Point(element.RenderSize.Width, element.RenderSize.Height)));
            drawingContext.Close();
            target.Render(visual);
            return target;
        }

        private Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                // Encodes the WPF bitmap as BMP in memory so that GDI+ can read it back.
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                // A GDI+ Bitmap loaded from a stream needs that stream to stay open. Copying it
                // into a new Bitmap before the using blocks dispose both the stream and the first
                // bitmap gives a result that no longer depends on either.
                using (Bitmap streamBitmap = new Bitmap(outStream))
                {
                    bitmap = new Bitmap(streamBitmap);
                }
            }
            return bitmap;
        }


        #endregion

        #region Public Static Methods

        public static void ParseDollarAmount(decimal totalCharge, out int dollarAmt, out int centAmt)
        {
            // The dollar part is the floor of the total, and the cents come from the remainder
            // rounded to two places and scaled by 100. For example, 25.16 gives 25 dollars and a
            // remainder of 0.16, which becomes 16 cents.
            dollarAmt = (int)Math.Floor(Convert.ToDouble(totalCharge));
            centAmt = (int)(decimal.Round(Convert.ToDecimal((double)totalCharge - dollarAmt), 2) * 100);
        }

        /// <summary>
        /// The year is given as the last 2 digits, such as 53, for people born in 1953.
        /// </summary>
        /// <returns></returns>
        public static int ParseYear(int year)
        {
            // 1953 gives 53 and 2007 gives 7. A value below 1900, such as the 0 passed for a
            // missing birth date, is returned unchanged.
            if (year >= 2000)
            {
                return (year - 2000);
            }
            else if (year >= 1900)
            {
                return (year - 1900);
            }
            return year;
        }



        #endregion
    }
}
