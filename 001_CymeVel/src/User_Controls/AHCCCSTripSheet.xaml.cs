/*
 * Builds a printable trip sheet. The constructor fills the header with the date or date range, the
 * company address, the driver, vehicle and cap type, and shows the driver's signature. Callers
 * then append rows one at a time with AddRow or AddBlankRow, and can take the last one off with
 * RemoveLastRow. Each trip row listens to its pickup and dropoff events, so a signature captured
 * later is drawn into the row that holds that trip. The driver record is watched the same way to
 * redraw the header signature.
 */
using CymeVel.Model;
using CymeVel.Tools;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    ///  AHCCCSTripSheet
    /// </summary>
    public partial class AHCCCSTripSheet : UserControl
    {
        /// <summary>
        /// Counts every child of the content grid, so spacer rows from AddBlankRow count as rows
        /// too.
        /// </summary>
        public int NumRows
        {
            get { return gridContent.Children.Count; }
        }
        /// <summary>
        /// Constructor for Sheet object
        /// </summary>
        public AHCCCSTripSheet(DateTime sheetDate, DateTime sheetDateTo, string driverName, string vehicName, string capType, EmployeeTrips driverSig, SVModel.HICFAValues hicfValues)
        {
            InitializeComponent();

            // This compares the date part of sheetDate with the full sheetDateTo, time included.
            // If sheetDateTo falls on the same day but has a time of day, the inner test still
            // prints a single short date. Only different calendar days give a "start-end" range.
            if (sheetDate.Date != sheetDateTo)
            {
                tbDate1.Text = tbDate.Text = sheetDate.Date == sheetDateTo.Date ? sheetDate.Date.ToShortDateString() : sheetDate.Date.ToShortDateString() + "-" + sheetDateTo.Date.ToShortDateString();
            }
            else
            {
                // On a single-day sheet the header shows the abbreviated day name and then
                // MM/dd/yy, in upper case. The second field shows the short form without the day
                // name.
                tbDate.Text = sheetDate.ToString("ddd MM/dd/yy").ToUpper();
                tbDate1.Text = sheetDate.ToString("MM/dd/yy");
            }

            // The company block is filled only when values are supplied. Otherwise those fields
            // keep whatever text they already had.
            if (hicfValues != null)
            {
                tbCoName.Text = hicfValues.CompanyName;
                tbCoAddress.Text = hicfValues.Address.Address;
                tbCoAddress1.Text = hicfValues.Address.Address1;
                tbCoCity.Text = hicfValues.Address.City;
                tbCoState.Text = hicfValues.Address.State;
                tbCoZip.Text = hicfValues.Address.Zip;
            }

            tbDriverName.Text = driverName;
            tbVehicle.Text = vehicName;
            tbCapType.Text = capType;

            // The handler is attached before the first draw, so a signature captured after the
            // sheet is built still replaces the header signature.
            driverSig.PropertyChanged += driverSig_PropertyChanged;
            DrawDriverSignature(driverSig);
        }

        private void DrawDriverSignature(EmployeeTrips driverSig)
        {
            // When there is no image, the border keeps its current child, so the last signature
            // drawn stays visible.
            if (driverSig.SignatureImage != null)
            {
                Image img = new Image();
                img.SetValue(Image.SourceProperty, driverSig.SignatureImage);
                img.SetValue(FrameworkElement.MarginProperty, new Thickness(4));
                borderDriverSig.Child = img;
            }
        }

        /// <summary>
        /// Only SignatureImage changes cause a redraw. The sender is the driver record that the
        /// constructor subscribed to.
        /// </summary>
        void driverSig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SignatureImage")
            {
                DrawDriverSignature(sender as EmployeeTrips);
            }
        }

        /// <summary>
        /// Adds one grid row per call. The return trip goes to the row's constructor and the
        /// appointment trip becomes its DataContext. A null apptTrip gives an empty row with no
        /// event handlers and no address summary.
        /// </summary>
        public void AddRow(SchTrip apptTrip = null, SchTrip returnTrip = null)
        {
            gridContent.RowDefinitions.Add(new RowDefinition());

            ACCSTripSheetRow row = new ACCSTripSheetRow(returnTrip);
            // The sheet's own DataContext becomes the latest row. SchEvent_PropertyChanged draws
            // into the row whose trip owns the changed event.
            DataContext = row;
            row.DataContext = apptTrip;
            // The row index is that of the definition just added; for example, the third
            // definition gives row 2.
            row.SetValue(Grid.RowProperty, (gridContent.RowDefinitions.Count() - 1));
            gridContent.Children.Add(row);

            if (apptTrip == null) return;

            // Both events are cast to SchEvent and subscribed, so SchEvent_PropertyChanged can
            // draw signatures captured after the row exists.
            var pickup = apptTrip.PickupEvent as SchEvent;
            pickup.PropertyChanged += SchEvent_PropertyChanged;
            var dropoff = apptTrip.DropoffEvent as SchEvent;
            dropoff.PropertyChanged += SchEvent_PropertyChanged;

            // The mailing address is used when present, otherwise the home address. The parts are
            // joined as line one, a space, line two, then ", " before each of city, state and zip,
            // and empty parts are left out. For example, an empty second line gives "Address,
            // City, State, Zip". AddressSummary is rebuilt from scratch on every call.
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

            // Both comments are cleared first, so a trip whose Caller is empty ends up with no
            // comment from an earlier call.
            pickup.Comment = dropoff.Comment = string.Empty;
            if (!string.IsNullOrEmpty(apptTrip.Caller))
            {
                // Caller is split on hyphens. For example, "A - B" gives the pickup "A" (trimmed)
                // and the dropoff " B", which keeps its leading space. Any pieces after the second
                // are ignored, and with no hyphen only the pickup gets text.
                var comment = apptTrip.Caller.Split(new char[] { '-' });
                pickup.Comment = comment[0].Trim();
                if (comment.Length > 1) dropoff.Comment = comment[1];
            }

            // The pickup signature wins. The dropoff signature is drawn only when the pickup has
            // none.
            if (pickup.SignatureImage != null)
            {
                row.DrawApptSig(pickup);
            }
            else
            {
                if (dropoff.SignatureImage != null) row.DrawApptSig(dropoff);
            }
        }

        private void SchEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SignatureImage"))
            {
                // OfType skips the spacer grids. LastOrDefault means that if the same trip appears
                // in several rows, the newest of those rows gets the signature.
                var row = gridContent.Children.OfType<ACCSTripSheetRow>().LastOrDefault(r => OwnsEvent(r.DataContext as SchTrip, sender));
                if (row != null) row.DrawApptSig(sender as SchEvent);
            }
        }

        private static bool OwnsEvent(SchTrip trip, object evt)
        {
            // Matches by reference only, so a separate event object with equal values does not
            // count. An empty row's null trip never owns an event.
            return trip != null && (ReferenceEquals(trip.PickupEvent, evt) || ReferenceEquals(trip.DropoffEvent, evt));
        }

        /// <summary>
        /// Adds a spacer of the given height. Its row index comes from the child count, which
        /// matches the new definition only while children and row definitions stay equal in number.
        /// </summary>
        public void AddBlankRow(int height)
        {
            Grid grid = new Grid();
            grid.Height = height;
            gridContent.RowDefinitions.Add(new RowDefinition());
            grid.SetValue(Grid.RowProperty, gridContent.Children.Count);
            gridContent.Children.Add(grid);
        }

        public void RemoveLastRow()
        {
            // Removes only the child element; its RowDefinition stays in the grid. On an empty
            // grid the index is -1 and the call throws ArgumentOutOfRangeException.
            gridContent.Children.RemoveAt(gridContent.Children.Count - 1);
        }
    }

   
}
