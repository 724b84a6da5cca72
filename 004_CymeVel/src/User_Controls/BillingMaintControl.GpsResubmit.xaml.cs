/*
 * Resubmits GPS data for completed trips to MAS from the billing maintenance screen. The click
 * handler validates the request and opens an API session using the selected funding source's key.
 * It then sends the imported trips whose GUIDs are in the completed list, ends the session and
 * shows the response. The cursor and button state are restored whether the call succeeds or fails.
 */
using BingMapsRESTToolkit;
using CymeVel.Controls;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.Tools.MASAPI;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVInfrastructure.SvShared;
using SVModel;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Timer = System.Timers.Timer;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl
    {
        #region Logisticare ESubmission Methods

        private async void btnResubmitGps_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateSubmissionRequest())
            {
                return;
            }

            // Disabled before the first await so repeated clicks cannot start overlapping
            // submissions; the finally block re-enables it.
            btnResubmitGps.IsEnabled = false;

            this.Cursor = Cursors.Wait;

            try
            {
                FundingSource fundingSource = (FundingSource)cboEDIElectronicFundingSource.SelectedItem;

                var session = new MASAPITool();

                // The session must be started before resubmitting, because ResubmitTrips is given
                // the SessionId this call sets up.
                await session.StartSession(fundingSource.ATMSAPIKey);

                // Only trips whose TripGUID appears in _completedTripGUIDList are sent; if none
                // match, an empty list is passed.
                var tripData = _logisticareImportTrips.Where(x => _completedTripGUIDList.Contains(x.TripGUID)).ToList();

                string resp = await session.ResubmitTrips(tripData, session.SessionId);

                await session.EndSession();

                // Upper-casing lets "status: 2050" match in any casing; a match replaces the raw
                // response with an explanation and a correction step.
                if (resp.ToUpper().Contains("STATUS: 2050"))
                {
                    string rejectionText = "One or more trips has been rejected by MAS for reason \"2050 - " +
                        "Please verify that all driver and vehicle information has been submitted to MAS prior to sending for attestation\"";


                    string correctionText = "To correct this, make certain that all of your drivers and vehicles have a valid MAS ID and then click on Resubmit GPS.";

                    resp = rejectionText + Environment.NewLine + Environment.NewLine + correctionText;
                }

                MessageBox.Show(resp, "MAS GPS Resubmit", MessageBoxButton.OK);

            }
            catch (Exception ex)
            {
                // Errors from the session start, the resubmit or the session end are all reported
                // here by message only.
                MessageBox.Show(ex.Message,
                    "Error Resubmitting GPS",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;

                btnResubmitGps.IsEnabled = true;
            }
        }
        #endregion
    }
}
