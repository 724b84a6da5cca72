/*
 * Files a mileage correction for one trip. On submit, the invoice number is taken from the trip's
 * authorization number. It is sent with a reason code, the trip's imported distance and the user's
 * description, inside a session opened on MASAPITool. A successful submit shows the service's
 * reply and closes with DialogResult true, while Cancel closes with false.
 */
using CymeVel.Model;
using CymeVel.Tools.MASAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for MASDistanceCorrectionWindow.xaml
    /// </summary>
    public partial class MASDistanceCorrectionWindow : Window
    {
        /// <summary>
        /// Trip under correction, passed to the constructor; its AuthorizationNumber, its funding
        /// source's API key and its ImportedDistance feed the request.
        /// </summary>
        private SchTrip trip = null;

        public MASDistanceCorrectionWindow(SchTrip trip)
        {
            this.InitializeComponent();
            this.trip = trip;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The order of this list matches the reason codes 0 to 3 that btnSubmit_Click assigns.
            cboMileageUpgradeCorrection.ItemsSource = new List<string>()
            {
                "Detour",
                "Traffic",
                "Construction",
                "Accident"
            };
            cboMileageUpgradeCorrection.SelectedIndex = 0;
        }
        private async void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // An empty description stops the submit and puts focus back in the box.
            if(string.IsNullOrEmpty(txtMileageUpgradeDescription.Text))
            {
                MessageBox.Show("You must include a description", "Description Required", MessageBoxButton.OK);
                txtMileageUpgradeDescription.Focus();
                return;
            }

            // The authorization number must split on ";" into exactly two parts, and the first
            // part is the invoice number, e.g. "1234;X" gives 1234. Any other part count stops
            // with an error, and so does a first part that does not parse to a nonzero integer.
            string[] parts = trip.AuthorizationNumber.Split(';');
            int invoiceNo = 0;
            int reason = 0;

            if(parts.Length == 2)
            {
                int.TryParse(parts[0].Trim(), out invoiceNo);
            }
            else
            {
                MessageBox.Show("Error Parsing Invoice Number from Authorization Number", "Invoice Number Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (invoiceNo.Equals(0))
            {
                MessageBox.Show("Error parsing invoice number", "Invoice Number Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Maps the selected text to its code: Detour 0, Traffic 1, Construction 2, Accident 3.
            switch (cboMileageUpgradeCorrection.SelectedValue.ToString())
            {
                case "Detour":
                    reason = 0;
                    break;
                case "Traffic":
                    reason = 1;
                    break;
                case "Construction":
                    reason = 2;
                    break;
                case "Accident":
                    reason = 3;
                    break;
            }

            MASAPITool tool = new MASAPITool();
            try
            {
                // The session is opened with the funding source's API key, and the finally ends it
                // whether or not the correction call succeeds.
                await tool.StartSession(this.trip.FundingSource.ATMSAPIKey);
                string results;
                try
                {
                    results = await tool.SendMileageCorrectionAsync(invoiceNo, reason, this.trip.ImportedDistance, txtMileageUpgradeDescription.Text.Trim());
                }
                finally
                {
                    await tool.EndSession();
                }

                MessageBox.Show(results, "Mileage Correction Results", MessageBoxButton.OK);
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mileage Correction Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
