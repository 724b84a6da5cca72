/*
 * Builds one printable trip sheet. The constructor fills the header from the dates, company
 * values, driver, vehicle and one trip's customer, and it draws the driver signature. The owner
 * then calls AddRow once per trip line, or AddBlankRow for spacing, and RemoveLastRow to take the
 * last child off. Two borders on the sheet hold signature images, one for the driver and one for
 * the patient. PropertyChanged handlers redraw them when a SignatureImage arrives after the sheet
 * was built. AddRow also writes the appointment customer's AddressSummary and each event's
 * Comment, which the row and bindings then show.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using CymeVel;
using SVModel;

namespace CymeVel.User_Controls
{
    public partial class AHCCCSTripSheet_2 : UserControl
    {
        /// <summary>
        /// Counts grid children, not RowDefinitions, so rows from AddBlankRow are included. A row
        /// taken off by RemoveLastRow is no longer counted, though its RowDefinition stays.
        /// </summary>
        public int NumRows
        {
            get
            {
                return gridContent.Children.Count;
            }
        }

        public AHCCCSTripSheet_2(DateTime sheetDate, DateTime sheetDateTo, string driverName, string vehicName, string capType,  EmployeeTrips driverSig, HICFAValues hicfValues, SchTrip sheetTrip)
        {
            InitializeComponent();

            // Only sheetDate's time part is dropped here, so a sheetDateTo on the same day but
            // with a time still takes this branch. In that case the short-date strings match and a
            // single date is shown; a real range prints as "from-to".
            if (sheetDate.Date != sheetDateTo)
            {
                tbDate.Text = tbDate1.Text = sheetDate.Date.ToShortDateString() == sheetDateTo.Date.ToShortDateString() ? sheetDate.Date.ToShortDateString() : sheetDate.Date.ToShortDateString() + "-" + sheetDateTo.Date.ToShortDateString();
            }
            else
            {
                // A one-day sheet shows the uppercased weekday abbreviation plus
                // month/day/two-digit year in tbDate, and the same date without the weekday in
                // tbDate1.
                this.tbDate.Text = sheetDate.ToString("ddd MM/dd/yy").ToUpper();
                tbDate1.Text = sheetDate.ToString("MM/dd/yy");
            }

            if (hicfValues != null)
            {
                tbCoName.Text = hicfValues.CompanyName;
                // The access number is appended after " - " only when it is non-empty, otherwise
                // just the company name is shown.
                if (!string.IsNullOrEmpty(hicfValues.AccessNum))
                {
                    tbCoName.Text = string.Format("{0} - {1}",hicfValues.CompanyName, hicfValues.AccessNum);
                }
                
               

                // Address is read without a null check, so a non-null hicfValues must carry an
                // Address.
                this.tbCoAddress.Text = hicfValues.Address.Address;
                this.tbCoAddress1.Text = hicfValues.Address.Address1;
                this.tbCoCity.Text = hicfValues.Address.City;
                this.tbCoState.Text = hicfValues.Address.State;
                this.tbCoZip.Text = hicfValues.Address.Zip;
                this.tbCoPhone.Text = hicfValues.Address.Phone;
                this.tbCoEmail.Text = hicfValues.Address.Email;
            }

            tbDriverName.Text = driverName;
            tbVehicle.Text = vehicName;
            tbCapType.Text = capType;

            // Subscribing before drawing lets a signature that loads later replace the empty
            // border; the immediate draw covers one already present. driverSig must not be null.
            driverSig.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(driverSig_PropertyChanged);
            DrawDriverSignature(driverSig);

            // Any null link in the chain leaves these texts empty. The values are copied once
            // here, so later changes to the customer, such as AddressSummary written by AddRow, do
            // not update them.
            clientCode.Text =  sheetTrip?.TripCustomer?.ClientCode;
            patientName.Text = sheetTrip?.TripCustomer?.NameSummary;
            birthDate.Text = sheetTrip?.TripCustomer?.DateOfBirth?.ToShortDateString();
            mailingAddress.Text = sheetTrip?.TripCustomer?.AddressSummary;
        }


        /// <summary>
        /// Leaves the border unchanged when there is no image, so a null signature never clears one
        /// already drawn.
        /// </summary>
        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            if (driverSig.SignatureImage != null)
            {
                Image newImage = new Image();
                newImage.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                newImage.SetValue(Grid.MarginProperty, new Thickness(4));
                this.borderDriverSig.Child = newImage;
            }

        }

        private void driverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature((EmployeeTrips)sender);
            }

        }

        /// <summary>
        /// Each call appends one RowDefinition and places the new row in it at index Count - 1, the
        /// definition just added. Either trip may be null: the row shows the round-trip or one-way
        /// marking from returnTrip alone.
        /// </summary>
        public void AddRow(SchTrip apptTrip = null, SchTrip returnTrip = null)
        {
            RowDefinition row = new RowDefinition();
            this.gridContent.RowDefinitions.Add(row);

            AHCCCSTripSheetRow_2 newRow = new AHCCCSTripSheetRow_2(returnTrip);
            // The sheet's DataContext becomes the newest row; SchEvent_PropertyChanged draws a
            // later signature on the sheet itself, as AddRow does.
            this.DataContext = newRow;
            newRow.DataContext = apptTrip;

            newRow.SetValue(Grid.RowProperty, this.gridContent.RowDefinitions.Count() - 1);
            this.gridContent.Children.Add(newRow);


            if (apptTrip != null)
            {
                // The sheet listens to both events of the appointment so a signature captured
                // later on either one reaches the patient signature border.
                apptTrip.PickupEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SchEvent_PropertyChanged);
                apptTrip.DropoffEvent.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SchEvent_PropertyChanged);
                // A non-empty MailingAddress picks the mailing fields. Otherwise the street fields
                // are used. Empty parts are skipped: Address "A", Address1 empty, City "C", State
                // "S", Zip "Z" gives "A, C, S, Z".
                if (string.IsNullOrEmpty(apptTrip.TripCustomer.MailingAddress))
                {
                    apptTrip.TripCustomer.AddressSummary = apptTrip.TripCustomer.Address;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.Address1) ? string.Empty : " " + apptTrip.TripCustomer.Address1;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.City) ? string.Empty : ", " + apptTrip.TripCustomer.City;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.State) ? string.Empty : ", " + apptTrip.TripCustomer.State;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.Zip) ? string.Empty : ", " + apptTrip.TripCustomer.Zip;
                }
                else
                {
                    apptTrip.TripCustomer.AddressSummary = apptTrip.TripCustomer.MailingAddress;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.MailingAddress1) ? string.Empty : " " + apptTrip.TripCustomer.MailingAddress1;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.MailingCity) ? string.Empty : ", " + apptTrip.TripCustomer.MailingCity;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.MailingState) ? string.Empty : ", " + apptTrip.TripCustomer.MailingState;
                    apptTrip.TripCustomer.AddressSummary += string.IsNullOrEmpty(apptTrip.TripCustomer.MailingZip) ? string.Empty : ", " + apptTrip.TripCustomer.MailingZip;
                }

                // Comments are cleared first so an appointment with no Caller shows none rather
                // than an old value.
                apptTrip.PickupEvent.Comment = apptTrip.DropoffEvent.Comment = string.Empty;
                //get the pickup/dropoff comments from the Caller details
                if (!string.IsNullOrEmpty(apptTrip.Caller))
                {
                    // Caller is split on every hyphen. "A - B - C" gives pickup "A" (trimmed),
                    // dropoff " B " as split, and "C" is dropped.
                    string[] comments = apptTrip.Caller.Split('-');
                    apptTrip.PickupEvent.Comment = comments[0].Trim();
                    if (comments.Length > 1)
                    {
                        apptTrip.DropoffEvent.Comment = comments[1];
                    }
                }

                //check if the apptment has a signature
                if (apptTrip.PickupEvent.SignatureImage != null)
                {
                    // Pickup's signature wins over dropoff's. The sheet has one patient signature
                    // border, so each added row or later event replaces what an earlier one drew.
                    this.DrawApptSig(apptTrip.PickupEvent);
                }
                else if (apptTrip.DropoffEvent.SignatureImage != null)
                {
                    this.DrawApptSig(apptTrip.DropoffEvent);
                }

            }

        }

        //Draw Patient Signature
        public void DrawApptSig(SchEvent schEvent)
        {
            Image newImage = null;

            if (schEvent.SignatureImage != null)
            {
                newImage = new Image();
                newImage.Source = schEvent.SignatureImage;
            }

            if (newImage != null)
            {
                borderSigImage.Child = newImage;
            }
        }


        private void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and sender must be a SchEvent since only
            // PickupEvent and DropoffEvent handlers are attached here.
            if (e.PropertyName.Equals("SignatureImage"))
            {
                this.DrawApptSig((SchEvent)sender);
            }
        }

        public void AddBlankRow(int height)
        {
            // An empty Grid of the given fixed height acts as a spacer row.
            Grid newRow = new Grid();
            newRow.Height = height;
            RowDefinition row = new RowDefinition();
            this.gridContent.RowDefinitions.Add(row);
            // The row index comes from the child count before adding, matching the new
            // RowDefinition while children and definitions stay in step.
            newRow.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
            this.gridContent.Children.Add(newRow);
        }

        public void RemoveLastRow()
        {
            // Requires at least one child and leaves the RowDefinitions in place.
            this.gridContent.Children.RemoveAt(this.gridContent.Children.Count - 1);
        }


    }
}
