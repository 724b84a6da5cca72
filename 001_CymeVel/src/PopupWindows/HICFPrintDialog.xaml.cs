/*
 * Loads the HICF value sets and then the trip's consolidated charges from the SV service, one
 * request after the other, and shows a page preview of the resulting HICF document. The Loaded
 * handler starts the values request. Its completion stores the values and only then requests the
 * charges. The charges completion picks one value set by the trip's funding source and renders an
 * HICFDoc into a bordered canvas inside gridDoc. On OK the same selection and document are rebuilt
 * at the printer's printable size and printed, so printing relies on both fields the load chain
 * fills.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SVModel;
using CymeVel.HICF;
using CymeVel.Model;

namespace CymeVel.PopupWindows
{
    public partial class HICFPrintDialog : Window
    {
        /// <summary>
        /// Filled by the values request; the value set comes from here, either the first entry or
        /// the one whose RowId matches the funding source's AddlCoRowId.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<HICFAValues> _hicfValues;
        /// <summary>
        /// Charges for the trip's service date and customer, handed unchanged to HICFDoc for both
        /// preview and print.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TripCharge> _hicfCharges;

        private CymeVel.Model.SchTrip _curTrip;
        private SVModel.Customer _curCust;

        /// <summary>
        /// curTrip supplies the service date, customer id and funding source id used below; curCust
        /// is only passed on to HICFDoc.
        /// </summary>
        public HICFPrintDialog(CymeVel.Model.SchTrip curTrip, SVModel.Customer curCust)
        {
            this._curCust = curCust;
            _curTrip = curTrip;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += HICFPrintDialog_Loaded;
            Closed += HICFPrintDialog_Closed;
        }
        private void HICFPrintDialog_Closed(object sender, EventArgs e)
        {
        }
        void HICFPrintDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays until the charges arrive or a load fails.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            CymeVel.SVServiceReference.Service1Client httpSVClient = ((App)Application.Current).GetSVServiceClient();
            // The completion handler is attached before the async call starts, so the result
            // reaches it.
            httpSVClient.GetHICFAValuesCompleted += hicfClient_GetHICFAValuesCompleted;
            httpSVClient.GetHICFAValuesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId);
        }

        private void hicfClient_GetHICFAValuesCompleted(object sender, SVServiceReference.GetHICFAValuesCompletedEventArgs e)
        {
            // If the service call failed, the error is shown and the charges request is never made.
            if (e.Error != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show("Exception encountered loading HICF values:\n\n" + e.Error.Message);
                return;
            }
            _hicfValues = e.Result;

            CymeVel.SVServiceReference.Service1Client httpSVClient = ((App)Application.Current).GetSVServiceClient();
            httpSVClient.GetConsolidatedTripChargesCompleted += hicfClient_GetConsolidatedTripChargesCompleted;
            // The date goes as ToShortDateString, so its text follows the current culture; the
            // customer id comes from the trip, not from _curCust.
            httpSVClient.GetConsolidatedTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, _curTrip.ServiceDate.ToShortDateString(), _curTrip.TripCustomer.CustomerId);
        }

        private void hicfClient_GetConsolidatedTripChargesCompleted(object sender, SVServiceReference.GetConsolidatedTripChargesCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show("Exception encountered loading HICF charges:\n\n" + e.Error.Message);
                return;
            }
            _hicfCharges = e.Result;

            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // FirstOrDefault yields null when no funding source has the trip's id, and the check
            // below then falls back to the first value set.
            FundingSource selFundingSource = ((App)(Application.Current)).FundingSourceList.Where(x => x.FundingSourceId == _curTrip.FundingSourceId).FirstOrDefault();

            HICFAValues values = null;

            // A null source, a null AddlCoRowId or Guid.Empty all select _hicfValues[0]; any other
            // id must match exactly one RowId, since Single throws on zero or several matches.
            if (selFundingSource == null || selFundingSource.AddlCoRowId == null || selFundingSource.AddlCoRowId.Equals(Guid.Empty))
            {
                values = _hicfValues[0];
            }
            else
            {
                values = _hicfValues.Where(x => x.RowId.Equals(selFundingSource.AddlCoRowId.Value)).Single();
            }

            var border = new Border();
            // At 96 device-independent units per inch, 816 by 1056 is 8.5 by 11 inches, a letter
            // page.
            border.Height = 1056;
            border.Width = 816;
            border.Margin = new Thickness(20);
            border.Background = new SolidColorBrush(Colors.White);

            var canvas = new HICFDoc(values, _curTrip, selFundingSource, _curCust, _hicfCharges).ToCanvas(new Size(border.Width, border.Height));

            border.Child = canvas;
            gridDoc.Children.Add(border);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The preview's selection is repeated so the printed document uses the same value
                // set.
                FundingSource selFundingSource = ((App)(Application.Current)).FundingSourceList.Where(x => x.FundingSourceId == _curTrip.FundingSourceId).FirstOrDefault();

                HICFAValues values = null;

                if (selFundingSource == null || selFundingSource.AddlCoRowId == null || selFundingSource.AddlCoRowId.Equals(Guid.Empty))
                {
                    values = _hicfValues[0];
                }
                else
                {
                    values = _hicfValues.Where(x => x.RowId.Equals(selFundingSource.AddlCoRowId.Value)).Single();
                }

                PrintDialog pd = new PrintDialog();
                if (pd.ShowDialog() == true)
                {
                    // ToCanvas lays the document out again for the printable area rather than
                    // reusing the preview size.
                    Size printSize = new Size(pd.PrintableAreaWidth, pd.PrintableAreaHeight);
                    var canvas = new HICFDoc(values, _curTrip, selFundingSource, _curCust, _hicfCharges).ToCanvas(printSize);

                    pd.PrintVisual(canvas, "HICF 1500");
                }
                else
                {
                    // Cancelling the printer dialog leaves DialogResult unset, so this window
                    // stays open.
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the selection, document building or PrintVisual lands here,
                // shown with its inner message if present, and closes the dialog as not printed.
                string msg = "Exception encountered during print:\n\n" + ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n\n" + ex.InnerException.Message;
                }
                MessageBox.Show(msg);
                DialogResult = false;
                return;
            }

            // Reached only after PrintVisual returns without throwing.
            MessageBox.Show("HICF print job sent!");
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Tools.WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Tools.WindowAnimationTool.UntintWindows();
        }
    }
}
