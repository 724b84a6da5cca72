using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using OxyPlot;
using SchAlgoLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static CymeVel.Model.Incident;
using CymeVel.User_Controls;
using static CymeVel.Model.SchTrip;

namespace CymeVel.Views
{
  /// <summary>
  /// Interaction logic for Dispatch1.xaml
  /// </summary>
  public partial class Dispatch1 : Page
  {
    /// <summary>
    /// Displays traffic incidents on the map
    /// </summary>
    private void DisplayTrafficIncidents()
    {
      // Starts at zero and, after the loop, has the number of distinct incident ids added to it;
      // the sum is what the overview badge shows.
      int numIncidentsHasNotBeenReported = 0;

      //init
      HashSet<long> incidentIds = new HashSet<long>();
      List<Model.Waypoint> incidentLocations = new List<Model.Waypoint>();

      // Clear the layer first so repeated calls redraw rather than stack a second set of icons.
      ClearTrafficIncidents();

      // The datagrid list is rebuilt from _incidents on every call.
      if (_filteredIncidents.Count > 0)
      {
        _filteredIncidents.Clear();
      }

      //check to see if we need to show them
      if (_showTrafficIncidents)
      {
        // Fetch only when nothing is cached; GetTrafficIncidents replaces _incidents for the
        // current run list.
        if (_incidents.Count == 0)
        {
          GetTrafficIncidents();
        }

        //make sure we have traffic incidents loaded
        if (_incidents.Count > 0)
        {
          //loop over
          foreach (Model.Incident incident in _incidents)
          {
            //init the image for this type of incident
            Uri uri = new Uri("../Assets/severity-yellow.png", UriKind.Relative);

            //determine which incidents we'll be showing in map and datagrid
            if (incident.Severity == SeverityLevelEnum.Minor)
            {
              // A hidden severity is skipped before the image is created, so it gets neither a map
              // icon nor a grid row.
              if (!_showMinorTrafficIncidents)
              {
                continue;
              }

              //add to the datagrid
              _filteredIncidents.Add(incident);
            }
            else if (incident.Severity == SeverityLevelEnum.Moderate)
            {
              if (!_showModerateTrafficIncidents)
              {
                continue;
              }

              //add to the datagrid
              _filteredIncidents.Add(incident);

              uri = new Uri("../Assets/severity-orange.png", UriKind.Relative);
            }
            else if (incident.Severity == SeverityLevelEnum.Serious)
            {
              if (!_showSeriousTrafficIncidents)
              {
                continue;
              }

              //add to the datagrid
              _filteredIncidents.Add(incident);

              uri = new Uri("../Assets/severity-red.png", UriKind.Relative);
            }

            //create the image
            Image img = new Image();
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            logo.UriSource = uri;
            logo.EndInit();
            img.Source = logo;
            img.Height = 24;
            img.Width = 24;

            //set the location
            MapLayer.SetPosition(img, new Microsoft.Maps.MapControl.WPF.Location(incident.FromPoint.Lat, incident.FromPoint.Lon));

            //store so we know how long the current boundbox is
            Model.Waypoint incidentLocation = new Model.Waypoint(incident.FromPoint.Lat, incident.FromPoint.Lon);
            // Only drawn incidents are collected here, so the bounding box below covers just the
            // visible severities.
            incidentLocations.Add(incidentLocation);

            //tootip for this incident
            string typeStr = string.Empty;
            if (incident.IncidentType.HasValue)
            {
              typeStr = incident.IncidentType.ToString();
            }

            //create the panel we're going to use for the tooltip
            StackPanel tooltipPanel = CreateToolTipForTrafficIncidents(typeStr,
                                                         incident.Severity.ToString(),
                                                         incident.Description);
            ToolTipService.SetToolTip(img, tooltipPanel);

            //add the tag to map overview
            mapOverView.mapLayerTrafficIncidents.Children.Add(img);

            //keep track if this is reported or not
            if (incident.IncidentId.HasValue)
            {
              // A HashSet, so an id repeated in _incidents is counted once.
              incidentIds.Add(incident.IncidentId.Value);
            }
            else
            {
              numIncidentsHasNotBeenReported++;
            }
          }//foreach

          // Re-center only once per show; the else branch below re-arms the flag when incidents
          // are turned off.
          if (_resetMapView)
          {
            //find new corners and set the bouding box again
            Model.BoundingBox boundingBox = Model.BoundingBox.CreateBoundingBoxFromWaypoints(incidentLocations);

            // center the map control on the incident locations
            LocationRect boundingBoxRect = new LocationRect(boundingBox.NorthEast.Lat, boundingBox.SouthWest.Lon, boundingBox.SouthWest.Lat, boundingBox.NorthEast.Lon);

            // set the view of map
            mapOverView.SetView(boundingBoxRect);

            _resetMapView = false;
          }
        }

        // add the tracked incidents
        numIncidentsHasNotBeenReported += incidentIds.Count;


        tbTrafficIncidents.Visibility = Visibility.Visible;
        tbOverviewTrafficIncidents.Visibility = Visibility.Visible;

        tbOverviewTrafficIncidents.Text = numIncidentsHasNotBeenReported.ToString("N0");

        // Setting null first makes the grid rebind even though the same collection instance is
        // assigned again.
        dgIncidentLedger.ItemsSource = null;
        dgIncidentLedger.ItemsSource = _filteredIncidents;
      }
      else
      {
        // initial check to not check null
        if (mapOverView != null)
        {
          // Runs only once mapOverView exists, since this can be reached while the page is still
          // being built.
          ClearTrafficIncidents();

          tbTrafficIncidents.Visibility = Visibility.Collapsed;
          tbOverviewTrafficIncidents.Visibility = Visibility.Collapsed;

          // Makes the next call with incidents shown recenter the map on them.
          _resetMapView = true;
        }
      }
    }

    private void ClearTrafficIncidents()
    {
      // initial check to not check null
      if (mapOverView != null)
      {
        mapOverView.mapLayerTrafficIncidents.Children.Clear();
      }
    }

    /// <summary>
    /// Replaces the whole incident cache for every run in _schControl.RunList.
    /// </summary>
    private void GetTrafficIncidents()
    {
      //clear incidents out since we are getting ready to refetch them
      if (_incidents.Count > 0)
      {
        _incidents.Clear();
      }

      Tools.TrafficIncidentTool trafficIncidentTool = new CymeVel.Tools.TrafficIncidentTool();

      _incidents = trafficIncidentTool.GetTrafficIncidentsForRunCollection(_schControl.RunList);
    }

    /// <summary>
    /// Rebuilds every vehicle blip, status counter and the event grid from scratch; any exception
    /// is swallowed and the rest of that update is skipped.
    /// </summary>
    private void UpdateMapOverview(bool forceDatagridRefresh = false)
    {
      try
      {
        //clear the map of all locations
        mapOverView.mapLayerAllVehicles.Children.Clear();
        mapOverView.mapLayerTrafficIncidents.Children.Clear();

        List<Microsoft.Maps.MapControl.WPF.Location> locations = new List<Microsoft.Maps.MapControl.WPF.Location>();
        ObservableCollection<Model.RunAndEvent> eventsList = new ObservableCollection<Model.RunAndEvent>();


        //init the map blip tracker
        _dictMapButtonLayer = new Dictionary<int, Button>();
        _dictMapControlLayer = new Dictionary<int, MapLocControl1>();

        //keep track of counts
        int numTotalEvents = 0;
        int numUnperformedEvents = 0;

        int numInProgress = 0;
        int numDuresseeOnBoard = 0;
        int numLoaded = 0;
        int numEnroute = 0;

        int numOnBreak = 0;
        int numOffLineAndStale = 0;

        int numLatePickups = 0;

        if (_schControl != null)
        {
          if (_showTrafficIncidents)
          {
            DisplayTrafficIncidents();
          }

          //only runs that are not canceled and have more events than the pull out and pull in
          foreach (Model.SchRun run in _schControl.RunList.Where(x => !x.IsCanceled && x.Events.Count > 2).ToList())
          {
            // An empty VehicleIds list means the user sees every vehicle; otherwise only runs
            // whose VehicleId is listed.
            if (!(App.Current as App).User.VehicleIds.Any() || (App.Current as App).User.VehicleIds.Contains(run.VehicleId))
            {
              //count the # late (the other late pickups count shows up when we're in sch review which only applies to days gone by)
              numLatePickups += run.Events
              .Where(x => x.ArriveDateTime.HasValue == false && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup && x.HasSchLateViolation).Count();

              //add all the events
              foreach (var evt in run.Events.Where(x =>
              {
                // Canceled events are never listed or counted.
                if (x.IsCanceled)
                {
                  return false;
                }

                // With late-only off, every event is shown except pull out and pull in, which
                // appear only when that box is checked.
                if (checkBoxShowLatePickups.IsChecked != true &&
                (checkBoxShowPullOutPullIn.IsChecked == true || (x.EventType != SchAlgoLib.Model.RunEventEnum.RunEventType.PullIn && x.EventType != SchAlgoLib.Model.RunEventEnum.RunEventType.PullOut)))
                {
                  return true;
                }

                // if we're only wanting to see late, show only pickup that are late
                if (checkBoxShowLatePickups.IsChecked == true && x.EventType == SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup && x.HasSchLateViolation)
                {
                  // With late-only on, just late pickups the vehicle has not yet arrived for are
                  // kept, matching the numLatePickups count above.
                  return (!x.ArriveDateTime.HasValue); // late check only applies if the vehicle hasn't arrived yet
                }

                return false;
              }).ToList())
              {
                // Totals count every event that passed the filter, including those the next check
                // leaves out of the grid.
                numTotalEvents++;

                numUnperformedEvents += evt.PerformDateTime == null ? 1 : 0;

                // Unchecked keeps only unperformed events, checked keeps all, and the
                // indeterminate state (null) keeps none.
                if (checkBoxAllEVentsShowUnperformed.IsChecked != true && (evt.PerformDateTime != null || checkBoxAllEVentsShowUnperformed.IsChecked != false))
                {
                  continue;
                }

                eventsList.Add(new Model.RunAndEvent()
                {
                  Run = run,
                  Event = (Model.SchEvent)evt
                });
              }

              // Events and late counts are already taken, so a run without a ping or pull out time
              // still shows in the grid but adds no status count or blip.
              if (run.LastPing == null || run.PulloutDateTime == null)
              {
                continue;
              }

              locations.Add(new Location()
              {
                Latitude = run.LastPing.Latitude,
                Longitude = run.LastPing.Longitude
              });

              //status counts
              numEnroute += run.CurrentRunStatus == Model.SchRun.RunStatus.EnRoute ? 1 : 0;

              // Counts a run as clear only when nobody is on board, it is not en route or pulled
              // in, and its GPS is neither gone, unknown nor unavailable.
              numInProgress += !(run.CurOnBoard != 0 ||
                              run.CurrentRunStatus == Model.SchRun.RunStatus.EnRoute ||
                              run.CurrentRunStatus == Model.SchRun.RunStatus.DoneWithSchedulePulledIn ||
                              run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.GPSGone ||
                              run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.Unknown ||
                              run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.Idle) ? 1 : 0;

              numDuresseeOnBoard += (run.CurOnBoard > 0) ? 1 : 0;

              numOnBreak += (run.CurrentLoginStatus == Model.SchRun.LoginStatus.OnBreak || run.CurrentLoginStatus == Model.SchRun.LoginStatus.OnBreakLate) ? 1 : 0;
              // Stale and gone both count as off line; unknown and not available do not.
              numOffLineAndStale += (run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.GPSStale || run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.GPSGone) ? 1 : 0;

              //Make sure we should be displaying this run/vehicle
              if (!ShouldDisplayVehicle(run))
              {
                // Status counters above include runs that the display filters hide from the map.
                continue;
              }

              MapLocControl1 vehicCurrentMapPositionControl;
              Button curGPSButton = CreateGPSButton(run, out vehicCurrentMapPositionControl);


              //add to our tracker
              _dictMapButtonLayer.Add(run.RunId, curGPSButton);

              //add the associated posCurrentMapPosition if created
              if (vehicCurrentMapPositionControl != null)
              {
                // Loaded runs are yellow and en route runs magenta; any other status keeps the
                // user's chosen blip color.
                vehicCurrentMapPositionControl.FillColor =
                  run.CurrentRunStatus == Model.SchRun.RunStatus.Loaded ?
                    new SolidColorBrush(Colors.Yellow) :
                    run.CurrentRunStatus == Model.SchRun.RunStatus.EnRoute ?
                      new SolidColorBrush(Colors.Magenta) :
                      new SolidColorBrush(_schControl.VehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor);

                // The position control goes in before the button, so the button is drawn on top
                // and stays clickable.
                mapOverView.mapLayerAllVehicles.AddChild(vehicCurrentMapPositionControl,
                  new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude), PositionOrigin.Center);

                _dictMapControlLayer.Add(run.RunId, vehicCurrentMapPositionControl);
              }

              mapOverView.mapLayerAllVehicles.AddChild(curGPSButton,
                new Microsoft.Maps.MapControl.WPF.Location(run.LastPing.Latitude, run.LastPing.Longitude), PositionOrigin.Center);
            }

          } // foreach vehicle


          // update the latePickup user control
          _schControl.ucLatePickups.NumLatePickup = ucLatePickups.NumLatePickup = numLatePickups;

          // Counts runs pinged since midnight across the whole run list, ignoring the cancel,
          // event and user vehicle filters used above.
          tbOverviewNumVehic.Text = _schControl.RunList.Where(x => x.LastPing != null && x.LastPing.DateTime > DateTime.Today).Count().ToString();
          tbOverviewNumVehicClear.Text = numInProgress.ToString();
          tbOverviewNumVehicOnBreak.Text = numOnBreak.ToString();
          tbOverviewNumVehicOffLine.Text = numOffLineAndStale.ToString();
          tbOverviewNumVehicLoaded.Text = numDuresseeOnBoard.ToString();
          tbOverviewNumEnRoute.Text = numEnroute.ToString();
          textBlockOverviewEvents.Text = numTotalEvents.ToString() + " total events, " + numUnperformedEvents.ToString() + " unperformed";

          // don't update datagrid if we're being hidden
          // tabControlOverview.SelectedIndex 0 is the maplayer
          // tabControlOverview.SelectedIndex 1 is the datagrid layer
          if ((tabControlOverview.SelectedIndex == 1 || forceDatagridRefresh) && griMapOverView.Visibility == Visibility.Visible)
          {
            // Filling the grid is skipped unless its tab is shown or the caller forces it and the
            // overview grid is visible.
            dataGridAllEvents.ItemsSource = eventsList.OrderBy(e => e.Event.ETA);
          }

          // if the map overview is not opened up yet, move it to the current bounds we will be seeing on screen
          if (_didInitialMapOverviewMove == false)
          {
            // BestMapView can throw on an empty list; the flag stays false so the next update
            // tries again.
            try
            {
              mapOverView.SetView(_schControl.BestMapView(locations));
              _didInitialMapOverviewMove = true;
            }
            catch { }
          }

          // Will-call markers are cleared every time, so unchecking the box removes them.
          mapOverView.mapLayerWillCallOverview.Children.Clear();
          if (checkBoxShowWillCalMapOverview.IsChecked == true)
          {
            _schControl.DisplayWillCallOnMap(mapOverView.mapLayerWillCallOverview);
          }
        }
      }
      catch { }
    }


    /// <summary>
    /// Determine wheter to display the vehicle or not in the method UpdateMapOverview()
    /// </summary>
    /// <param name="run"></param>
    /// <returns></returns>
    private bool ShouldDisplayVehicle(Model.SchRun run)
    {
      //determine if the current run conforms to our filters
      bool isValidForMap = RunConformsToFilters(run);

      // now if we're told not to show off line and we're off line then return
      if (!cbIncludeOffLine.IsChecked.Value)
      {
        // Any position status other than a live fix hides the vehicle when off line vehicles are
        // excluded.
        if (run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.GPSGone
          || run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.GPSStale
          || run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.Idle
          || run.CurrentGPSPositionStatus == Model.SchRun.GPSPositionStatus.Unknown)
        {
          isValidForMap = false;
        }
      }

      // Pulled-in runs are never drawn, whatever the filters say.
      if (run.CurrentRunStatus == Model.SchRun.RunStatus.DoneWithSchedulePulledIn)
      {
        isValidForMap = false;
      }

      return isValidForMap;
    }

    /// <summary>
    /// Creates the GPS Button that we use for the map blips
    /// </summary>
    /// <param name="run">Run that the button will get its iupdates from</param>
    /// <returns></returns>
    private Button CreateGPSButton(Model.SchRun run, out MapLocControl1 mapLocControl)
    {
      mapLocControl = null;
      Button curGPSButton = new Button();
      // 18 pixels square, matching the PositionOrigin.Center placement.
      curGPSButton.Height = curGPSButton.Width = 18;
      curGPSButton.DataContext = run;
      curGPSButton.Click += curGPSButton_Click;
      TimeSpan ts = (Tools.UtilTool.NowForClient() - run.LastPing.DateTime);

      //set the style of the button
      curGPSButton.Style = Model.SchRun.GetGPSButtonStyleBasedOnCurrentStatusForMap(run.CurrentGPSPositionStatus, run.CurrentLoginStatus);

      // The position control is only created for runs with a ping; the caller checks for null
      // before adding it.
      if (run.LastPing != null)
      {
        mapLocControl = new MapLocControl1();
        mapLocControl.DataContext = run;
        mapLocControl.FillColor = new SolidColorBrush(_schControl.VehicleAnimator.VehicDisplayOptions.SelectedVehiclesBlipColor);
      }

      //create the panel we're going to use for the tooltip
      Grid panelToolTip = (App.Current as App).CreateGPSPingToolTip(run, false);
      ToolTipService.SetToolTip(curGPSButton, panelToolTip);
      return curGPSButton;
    }
    private void curGPSButton_Click(object sender, RoutedEventArgs e)
    {
      Model.SchRun run = (Model.SchRun)((Button)sender).DataContext;
      OverViewToRun(run);
      return;
    }


    private void OverViewToRun(Model.SchRun selRun)
    {
      _selectedRunFromMapOverView = selRun;

      // Invoke runs synchronously, so the run is selected before the schedule grid becomes
      // visible.
      this.Dispatcher.Invoke((Action)(() =>
        {
          _schControl.SetSelectedRun(_selectedRunFromMapOverView);
        }));

      // The overview grid is left as is so it stays available to return to.
      SetGridVisible(gridSchedule); // hide the others

      //NOTE OVERVIEW SHOULD REMAIN ON THE STACK...SO DON'T SET ANYTHING, WHICH LEAVES OVER VIEW
    }

    private void MapOverviewToRun(Model.SchRun selRun)
    {
      _schControl.SetSelectedRun(selRun);

      LayoutRoot.Visibility = Visibility.Visible; // just in case!!!
      this.Visibility = Visibility.Visible; // needed otherwise when clicking on a run from the preview map overview doesn't go anywhere!
      gridSchedule.Visibility = Visibility.Visible; // just in case!!!
      gridSchedule.Opacity = 1.0;

      gridWait.Visibility = gridMain.Visibility = gridMessages.Visibility = griMapOverView.Visibility = Visibility.Collapsed;
    }

    private void sbMapToSch_Completed(object sender, EventArgs e)
    {
      griMapOverView.Visibility = Visibility.Collapsed;

      // Queued rather than run inline, so the selection happens after the storyboard completion
      // has finished.
      this.Dispatcher.BeginInvoke((Action)(() =>
      {
        _schControl.SetSelectedRun(_selectedRunFromMapOverView);
      }));

    }

    /// <summary>
    /// this event is fired when the back/close button on the map preview is clicked.  We switch back to the main grid and continue where we left off
    /// in both the map priview and the main map control
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnBackFromMapOverView_Click(object sender, RoutedEventArgs e)
    {
      gridMain.Visibility = Visibility.Visible;
      gridMain.Opacity = 1.0;
      griMapOverView.Visibility = Visibility.Collapsed;
    }

    private void sbMapOverViewFadeOut_Completed(object sender, EventArgs e)
    {
      gridMain.Visibility = Visibility.Visible;
      gridMain.Opacity = 1.0;
      griMapOverView.Visibility = Visibility.Collapsed;
    }
    private void checkBoxShowWillCalMapOverview_Checked(object sender, RoutedEventArgs e)
    {
      UpdateMapOverview(true);
    }

    private void checkBoxShowWillCalMapOverview_Unchecked(object sender, RoutedEventArgs e)
    {
      UpdateMapOverview(true);
    }

    private void btnCancelTrip_Click_1(object sender, RoutedEventArgs e)
    {
      Model.SchTrip curTrip = (Model.SchTrip)((Button)sender).DataContext;

      if ((curTrip != null) && curTrip.TripGUID != Guid.Empty)
      {
        _curSelectedTripForEdit = curTrip;

        // Exact, case-sensitive brokerage names and UseATMSNewApi values select the path: a value
        // of 2 only shows the message and cancels nothing.
        if (curTrip.FundingSource.Brokerage == "Logisticare" && curTrip.FundingSource.UseATMSNewApi == 2)
        {
          // Logisticare trips can be cancelled through GalbeVan.
          // However, trips that are on the ride date must be canceled through the Logisticare Portal.
          // Thus, while we can't allow certain trips to be canceled,
          // we also want to provide a prompt on why they cannot be cancelled.
          // We only want to provide this message if it's this brokerage.
          MessageBox.Show("Contact LogistiCare via the Transportation Provider Line to request cancels that are on the ride date.", "Unable to Cancel", MessageBoxButton.OK);
          return; // save a level of depth
        }

        // Both this branch and the next open the turnback control instead of cancelling directly.
        if (curTrip.FundingSource.Brokerage == "MTM" && curTrip.FundingSource.UseATMSNewApi == 1)
        {
          //setup UI
          SetupCircualtionTurnbackUI(curTrip);
        }
        else if ((App.Current as App).BrokeragesWithCancelReasons.Contains(curTrip.FundingSource.Brokerage))
        {
          SetupCircualtionTurnbackUI(curTrip);
        }
        else if (!string.IsNullOrEmpty(curTrip.FundingSource.Brokerage))
        {
          // Any other named brokerage is cancelled on a Yes, with an empty reason.
          if (MessageBox.Show("Are you sure you want to cancel?\r\n\r\n" +
            "This will cancel the trip in GalbeVan AND will immediately report the cancelation to the broker via our real time integration(API)",
            "Cancel Trip",
            MessageBoxButton.YesNo,
            MessageBoxImage.Exclamation)
            == MessageBoxResult.Yes)
          {
            //begin the process
            CancelTrip(curTrip, string.Empty);
          }
        }

        // not associated with an API Broker
        else
        {
          //if not associated with an API, I'm handling slightly differently so to eliminate mess in other wise streamlined MTM circullation api
          if (MessageBox.Show("Cancel trip for " + curTrip.TripCustomer.NameSummary + "?", "Confirm Cancel", MessageBoxButton.OKCancel) != MessageBoxResult.Cancel)
          {
            // courtesy
            dgUnSch.IsEnabled = false;
            this.Cursor = Cursors.Wait;

            // once verify we really want to cancel it pass it to the service for hanling GalbeVan Admin acts
            SVServiceReference.Service1Client client = (Application.Current as App).GetSVServiceClient();
            ObservableCollection<Guid> tripGUIDsToCancel = new ObservableCollection<Guid> { curTrip.TripGUID };

            // Kept so the completion handler knows which trip was sent.
            _cancledTripGUID = curTrip.TripGUID;
            // A new client per click, so this handler hangs off that client only.
            client.CancelTripsCompleted += client_CancelTripsCompleted;
            client.CancelTripsAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, curTrip.ServiceDate.ToShortDateString(), tripGUIDsToCancel, (Application.Current as App).User.Email);

            // Set to canceled.  For grid off (just in this game, unless of course they saved it while all are displayed)
            curTrip.IsCanceled = true;
          }
        }
      }
    }

    private async void SetupCircualtionTurnbackUI(Model.SchTrip curTrip)
    {
      tabControlUnSch.Visibility = Visibility.Collapsed;
      gridRerouteControl.Visibility = Visibility.Visible;

      TurnbackUserControl turnBackUC;
      // The turnback control is created once and reused by later calls.
      if (gridRerouteControl.Children.Count == 0)
      {
        turnBackUC = new TurnbackUserControl();
        turnBackUC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        turnBackUC.VerticalAlignment = System.Windows.VerticalAlignment.Top;
        // Row 1 places it below the calls section of the grid.
        turnBackUC.SetValue(Grid.RowProperty, 1); // to position below "calls"
        gridRerouteControl.Children.Add(turnBackUC);
      }
      else
        turnBackUC = (TurnbackUserControl)gridRerouteControl.Children[0];

      turnBackUC.DataContext = curTrip;
      // The first other trip for the same customer on the same service date, or null when none
      // exists; the result handlers cancel it along with the selected trip.
      turnBackUC.OtherTrip = _schControl.AllTrips.Where(x => x.CustomerId == curTrip.CustomerId && x.ServiceDate == curTrip.ServiceDate && x.TripGUID != curTrip.TripGUID).FirstOrDefault();
      turnBackUC.FundingSource = curTrip.FundingSource;

      // The wait cursor covers the await; an exception from InitAsync leaves it set, since this
      // method is async void.
      this.Cursor = Cursors.Wait;

      //not sure why this gets called twice...but if this would ever throw an exception on the end of async method, it would appear as unhandled exception
      await turnBackUC.InitAsync();

      turnBackUC.InitUI();
      this.Cursor = Cursors.Arrow;

      // Handlers are removed and then added on each call, so each is attached once; each result
      // handler removes only its own event when it fires.
      turnBackUC.OnRerouteCancel -= TurnBackUC_OnRerouteCancel;
      turnBackUC.OnCancelFailure -= TurnBackUC_OnCancelFailure;
      turnBackUC.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;
      turnBackUC.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;
      turnBackUC.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;
      turnBackUC.OnBack -= TurnBackUC_OnBack;
      turnBackUC.OnRerouteCancel += TurnBackUC_OnRerouteCancel;
      turnBackUC.OnCancelFailure += TurnBackUC_OnCancelFailure;
      turnBackUC.OnCancelSuccess += TurnBackUC_OnCancelSuccess;
      turnBackUC.OnRerouteFailure += TurnBackUC_OnRerouteFailure;
      turnBackUC.OnRerouteSuccess += TurnBackUC_OnRerouteSuccess;
      turnBackUC.OnBack += TurnBackUC_OnBack;
    }

    private void TurnBackUC_OnBack(object sender)
    {
      tabControlUnSch.Visibility = Visibility.Visible;
      gridRerouteControl.Visibility = Visibility.Collapsed;

      // Refreshes the lists after leaving the turnback control.
      btnRefresh_Click(null, null);
    }


    private void TurnBackUC_OnRerouteSuccess(object sender)
    {
      // The sender is either a TurnbackUserControl or a LogisticareTurnbackUserControl; the else
      // branch casts to the latter, and any other type throws there.
      if (sender.GetType().Equals(typeof(TurnbackUserControl)))
      {
        TurnbackUserControl tbuc = (TurnbackUserControl)sender;
        tbuc.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;

        //reset the ui
        dgUnSch.Visibility = Visibility.Visible;
        tabControlUnSch.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;

        // A successful reroute cancels both the selected trip and the paired trip, with reason
        // "Reroute".
        CancelTrip(((Model.SchTrip)tbuc.DataContext), "Reroute");
        CancelTrip(tbuc.OtherTrip, "Reroute");
      }
      else
      {
        LogisticareTurnbackUserControl ltbuc = (LogisticareTurnbackUserControl)sender;
        ltbuc.OnRerouteSuccess -= TurnBackUC_OnRerouteSuccess;

        //reset the ui
        LayoutRoot.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;

        CancelTrip(((Model.SchTrip)ltbuc.DataContext), "Reroute");
        CancelTrip(ltbuc.OtherTrip, "Reroute");
      }
    }

    private void TurnBackUC_OnRerouteFailure(object sender)
    {
      if (sender.GetType().Equals(typeof(TurnbackUserControl)))
      {
        TurnbackUserControl tbuc = (TurnbackUserControl)sender;
        tbuc.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;


        dgUnSch.Visibility = Visibility.Visible;
        tabControlUnSch.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;
        MessageBox.Show(tbuc.RerouteErrorMsg);
        // Cancels the trip stored when Cancel was clicked, not the control's DataContext.
        CancelTrip(_curSelectedTripForEdit, "Reroute Failure");
      }
      else
      {
        LogisticareTurnbackUserControl ltbuc = (LogisticareTurnbackUserControl)sender;
        ltbuc.OnRerouteFailure -= TurnBackUC_OnRerouteFailure;

        LayoutRoot.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;
        MessageBox.Show(ltbuc.RerouteErrorMsg);
        CancelTrip(_curSelectedTripForEdit, "Reroute Failure");
      }
    }

    private void TurnBackUC_OnCancelSuccess(object sender)
    {
      if (sender.GetType().Equals(typeof(TurnbackUserControl)))
      {
        TurnbackUserControl tbuc = (TurnbackUserControl)sender;
        tbuc.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;

        dgUnSch.Visibility = Visibility.Visible;
        tabControlUnSch.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;
        // Both trips of the pair are cancelled with reason "Cancel".
        CancelTrip(((Model.SchTrip)tbuc.DataContext), "Cancel");
        CancelTrip(tbuc.OtherTrip, "Cancel");
      }
      else
      {
        LogisticareTurnbackUserControl ltbuc = (LogisticareTurnbackUserControl)sender;
        ltbuc.OnCancelSuccess -= TurnBackUC_OnCancelSuccess;

        LayoutRoot.Visibility = Visibility.Visible;
        gridRerouteControl.Visibility = Visibility.Collapsed;
        CancelTrip(((Model.SchTrip)ltbuc.DataContext), "Cancel");
        CancelTrip(ltbuc.OtherTrip, "Cancel");
      }

    }
  }
}
