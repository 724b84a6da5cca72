/*
 * Handles events on the dispatch page. Clicking an incident row draws that incident's route on the
 * overview map, coloured by severity, and zooms to the incident's start point. Changing a trip's
 * notification-status combo box asks the user to confirm, then sends the new status to the report
 * service asynchronously; the page refreshes when the call completes. Routes for incidents that
 * have an id are cached in an application-wide dictionary keyed by that id. Other handlers open a
 * link dialog for a trip, ask the service whether a trip is cancelled, and reset the late-route
 * check time.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Tools;
using System.Windows.Input;
using CymeVel.PopupWindows;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;
using System.ServiceModel;
using CymeVel.Model;
using Location = Microsoft.Maps.MapControl.WPF.Location;
using System.Windows.Media;

namespace CymeVel.Views
{
    public partial class Dispatch1 : Page
    {
        #region Map Overview

        private void dgIncidentLedger_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ContainerFromElement walks up from the clicked element to its row, so clicks on
            // headers or empty grid space give null and do nothing.
            DataGridRow dgr = ItemsControl.ContainerFromElement((DataGrid)sender, e.OriginalSource as DependencyObject) as DataGridRow;
            if (dgr != null)
            {
                // A DataGridRow was clicked.
                mapOverView.mapLayerTrafficIncidentRoute.Children.Clear();
                // The cast requires the ledger rows to be bound to Incident objects.
                Model.Incident inc = (Model.Incident)dgr.DataContext;

                Microsoft.Maps.MapControl.WPF.LocationCollection locations = null;
                Location loc = new Location(inc.FromPoint.Lat, inc.FromPoint.Lon);

                if (inc.IncidentId.HasValue)
                {
                    // Reuse a route already computed for this incident id instead of recomputing
                    // it.
                    if (App.Current.IncidentLocations.ContainsKey(inc.IncidentId.Value))
                        locations = App.Current.IncidentLocations[inc.IncidentId.Value];
                }

                if (locations == null)
                {
                    TrafficIncidentTool tool = new TrafficIncidentTool();
                    // The route is computed from FromPoint to ToPoint.
                    locations = tool.GetPointsForDrawLine(inc.FromPoint, inc.ToPoint);
                    // Only a non-null route for an incident with an id is cached, so incidents
                    // without an id, or with a null result, are computed again on every click.
                    if (inc.IncidentId.HasValue && locations != null) App.Current.IncidentLocations.Add(inc.IncidentId.Value, locations);
                }

                if (locations != null)
                {
                    SolidColorBrush stroke = new SolidColorBrush(System.Windows.Media.Colors.Goldenrod);
                    // Colour by severity: Moderate is DarkOrange, Serious is Red, and every other
                    // severity keeps Goldenrod.
                    if (inc.Severity == Model.Incident.SeverityLevelEnum.Moderate)
                        stroke = new SolidColorBrush(System.Windows.Media.Colors.DarkOrange);
                    else if (inc.Severity == Model.Incident.SeverityLevelEnum.Serious)
                        stroke = new SolidColorBrush(System.Windows.Media.Colors.Red);

                    Microsoft.Maps.MapControl.WPF.MapPolyline routeInc = new Microsoft.Maps.MapControl.WPF.MapPolyline()
                    {
                        Locations = locations,
                        Stroke = stroke,
                        StrokeThickness = 5
                    };

                    mapOverView.mapLayerTrafficIncidentRoute.Children.Add(routeInc);
                }

                // The map centres on FromPoint at zoom 15 even when no route could be drawn.
                mapOverView.SetView(loc, 15);
            }
        }
        #endregion

        #region right area
        #region run detail events
        /// <summary>
        /// The service call returns its answer directly, so the UI waits for it. The method returns
        /// true and shows an information message only when the trip is cancelled.
        /// </summary>
        bool IsTripCancelled(Guid tripGuid)
        {
            bool isTripCancelled = App.Current.GetSVServiceClient().GetIsTripCancelled(App.Current.WCFToken, App.Current.User.SVClientId, tripGuid);
            if (isTripCancelled)
                MessageBox.Show("The selected trip is currently cancelled and cannot be shopped.", "Trip Currently Cancelled", MessageBoxButton.OK, MessageBoxImage.Information);

            return isTripCancelled;
        }
        #endregion

        #endregion

        #region unscheduled trips area
        private void cboNotificationStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                System.Windows.Controls.ComboBox cb = (System.Windows.Controls.ComboBox)sender;
                // The trip comes from the grid's current selection, not from the combo box's own
                // data context.
                SchTrip trip = (SchTrip)dgUnSch.SelectedItem;
                string status = string.Empty;

                // The indexes must match the order of the combo box items. Any index outside 0 to
                // 6, such as -1 for no selection, leaves status empty.
                switch (cb.SelectedIndex)
                {
                    case 0:
                        status = "Confirmed";
                        break;
                    case 1:
                        status = "Cancel Requested";
                        break;
                    case 2:
                        status = "Notified";
                        break;
                    case 3:
                        status = "Same Day Confirmed";
                        break;
                    case 4:
                        status = "Same Day Cancel Requested";
                        break;
                    case 5:
                        status = "Same Day Notified";
                        break;
                    case 6:
                        status = "Clear";
                        break;
                }

                // A status change is only sent when the chosen status differs from the current
                // one. A trip with no status yet is updated for any chosen item, "Confirmed"
                // included.
                if (trip.NotificationStatus != null && !trip.NotificationStatus.Equals(status) || trip.NotificationStatus == null && cb.SelectedIndex >= 0)
                {
                    if (MessageBox.Show("Are you sure you want to change the notification status from " + trip.NotificationStatus + " to " + status + " for " + trip.CustomerName + "?",
                        "Confirm Changing Trip Notification Status", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        return;

                    // The wait cursor is reset in the completion handler, or in the catch below if
                    // the async call throws here.
                    this.Cursor = System.Windows.Input.Cursors.Wait;
                    CymeVel.ReportService.ReportingServiceClient report = App.Current.GetReportServiceClient();
                    // Removing the handler before adding it keeps a single subscription if the
                    // same client object is returned again. Removing a handler that was never
                    // added has no effect.
                    report.UpdateTripNotificationStatusCompleted -= new EventHandler<ReportService.UpdateTripNotificationStatusCompletedEventArgs>(report_UpdateTripNotificationStatusCompleted);
                    report.UpdateTripNotificationStatusCompleted += new EventHandler<ReportService.UpdateTripNotificationStatusCompletedEventArgs>(report_UpdateTripNotificationStatusCompleted);
                    // The user's email is sent with the new status. The call returns at once, and
                    // the result arrives in report_UpdateTripNotificationStatusCompleted.
                    report.UpdateTripNotificationStatusAsync(App.Current.WCFToken, App.Current.User.SVClientId, trip.ServiceDate, trip.CustomerId, status, App.Current.User.Email, trip.TripGUID);
                }
            }
            catch
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                MessageBox.Show("Unable to change the notification status", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            };
        }

        void report_UpdateTripNotificationStatusCompleted(object sender, ReportService.UpdateTripNotificationStatusCompletedEventArgs e)
        {
            // Reloads the page through the refresh button's handler, passing null event args, then
            // restores the cursor. Nothing in e is read.
            btnRefresh_Click(this, null);
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void btnSendDALRORIXLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each row's button inherits that row's trip as its DataContext.
                SchTrip trip = (CymeVel.Model.SchTrip)((Button)sender).DataContext;
                SendDALRORIXLink win = new SendDALRORIXLink(trip.TripGUID, trip.CustomerId, trip.ServiceDate);
                // ShowDialog blocks this handler until the link window closes.
                win.ShowDialog();
            }
            catch
            {
                MessageBox.Show("Unable to show the link dialog", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void checkBoxCheckForLateRoutes_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box only resets the stored last check time to DateTime.MinValue, which
            // is earlier than any real timestamp.
            _lastLateRouteCheckTime = System.DateTime.MinValue;
        }
        #endregion
    }
}
