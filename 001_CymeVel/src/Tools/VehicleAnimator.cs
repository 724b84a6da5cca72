using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using CymeVel.Model;

namespace CymeVel.Tools
{
    /// <summary>
    /// How the live map shows vehicles: blip colours, and the periodic replay of each vehicle's
    /// recent trail.
    /// </summary>
    public class VehicleDisplayOptions
    {
        public bool AnimateBusses { get; set; }
        public bool AnimateJustSelectedBuss { get; set; }
        public int AnimateRefreshRateSeconds { get; set; } = 30;
        public int TotalAnimationTimeSeconds { get; set; } = 5;
        public int MaxTimeSpanMinutes { get; set; } = 15;
        public bool DisplayBlipForCurrentVehicle { get; set; } = true;
        public Color CurVehicleBlipColor { get; set; } = Colors.SeaShell;
        public bool DisplayBlipForAllSelectedVehicles { get; set; } = true;
        public Color SelectedVehiclesBlipColor { get; set; } = Colors.Cyan;
    }

    /// <summary>
    /// Keeps the recent GPS pings of each run and, while AnimateBusses is on, replays every
    /// AnimateRefreshRateSeconds the trail of the last MaxTimeSpanMinutes on a canvas over the
    /// map, squeezed into TotalAnimationTimeSeconds. The given layers are hidden during a replay.
    /// Clicking a moving vehicle raises OnAnimationClicked with its run.
    /// </summary>
    public class VehicleAnimator
    {
        public delegate void AnimationClicked(object sender);
        public event AnimationClicked OnAnimationClicked;

        public VehicleDisplayOptions VehicDisplayOptions { get; private set; }

        /// <summary>
        /// The run selected on the schedule: it gets the current-vehicle blip, and is the only
        /// run replayed when AnimateJustSelectedBuss is set.
        /// </summary>
        public SchRun SelectedRun { get; set; }

        private readonly Map _map;
        private readonly Canvas _canvas;
        private readonly List<MapLayer> _layersToHide;
        private readonly Dictionary<int, List<NGPSPing>> _trails = new Dictionary<int, List<NGPSPing>>();
        private readonly Dictionary<int, SchRun> _runs = new Dictionary<int, SchRun>();
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private int _runningAnimations;

        public VehicleAnimator(Map map, Canvas canvas, UserControl parentControl, List<MapLayer> layersToHide)
        {
            _map = map;
            _canvas = canvas;
            _layersToHide = layersToHide;
            VehicDisplayOptions = new VehicleDisplayOptions();
            _timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// Adds a copy of the ping to the run's trail (the run's LastPing object is updated in
        /// place by later pings) and drops pings older than MaxTimeSpanMinutes before it. The
        /// replay timer follows the current options.
        /// </summary>
        public void AddVehiclePing(SchRun run, IGPSPing ping)
        {
            if (run != null && ping != null)
            {
                _runs[run.RunId] = run;
                List<NGPSPing> trail;
                if (!_trails.TryGetValue(run.RunId, out trail))
                {
                    trail = new List<NGPSPing>();
                    _trails.Add(run.RunId, trail);
                }
                if (trail.Count == 0 || trail[trail.Count - 1].DateTime < ping.DateTime)
                {
                    trail.Add(new NGPSPing
                    {
                        Latitude = ping.Latitude,
                        Longitude = ping.Longitude,
                        DateTime = ping.DateTime,
                        Speed = ping.Speed,
                        Direction = ping.Direction,
                        Altitude = ping.Altitude,
                        VehicleId = ping.VehicleId
                    });
                }
                DateTime oldest = ping.DateTime.AddMinutes(-VehicDisplayOptions.MaxTimeSpanMinutes);
                trail.RemoveAll(x => x.DateTime < oldest);
            }

            if (VehicDisplayOptions.AnimateBusses && VehicDisplayOptions.AnimateRefreshRateSeconds > 0)
            {
                TimeSpan interval = TimeSpan.FromSeconds(VehicDisplayOptions.AnimateRefreshRateSeconds);
                if (_timer.Interval != interval)
                    _timer.Interval = interval;
                if (!_timer.IsEnabled)
                    _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // A replay still running is left to finish.
            if (_runningAnimations == 0)
                Animate();
        }

        private void Animate()
        {
            _canvas.Children.Clear();
            Duration duration = new Duration(TimeSpan.FromSeconds(Math.Max(1, VehicDisplayOptions.TotalAnimationTimeSeconds)));

            foreach (KeyValuePair<int, List<NGPSPing>> trail in _trails)
            {
                SchRun run = _runs[trail.Key];
                bool isSelected = SelectedRun != null && SelectedRun.RunId == run.RunId;
                if (VehicDisplayOptions.AnimateJustSelectedBuss && !isSelected)
                    continue;

                List<Point> points = trail.Value
                    .Select(x => new Location(x.Latitude, x.Longitude))
                    .Where(x => AnimationTools.LocInRect(_map.BoundingRectangle, x))
                    .Select(x => _map.LocationToViewportPoint(x))
                    .ToList();
                if (points.Count < 2)
                    continue;

                Button vehicle = new Button { Width = 18, Height = 18, DataContext = run, ToolTip = run.RunName };
                if (isSelected ? VehicDisplayOptions.DisplayBlipForCurrentVehicle : VehicDisplayOptions.DisplayBlipForAllSelectedVehicles)
                {
                    vehicle.Background = new SolidColorBrush(isSelected ? VehicDisplayOptions.CurVehicleBlipColor : VehicDisplayOptions.SelectedVehiclesBlipColor);
                }
                vehicle.Click += Vehicle_Click;
                _canvas.Children.Add(vehicle);

                // The key frames are spread evenly over the replay, one for each ping.
                DoubleAnimationUsingKeyFrames left = new DoubleAnimationUsingKeyFrames { Duration = duration };
                DoubleAnimationUsingKeyFrames top = new DoubleAnimationUsingKeyFrames { Duration = duration };
                for (int i = 0; i < points.Count; i++)
                {
                    KeyTime keyTime = KeyTime.FromPercent((double)i / (points.Count - 1));
                    left.KeyFrames.Add(new LinearDoubleKeyFrame(points[i].X - vehicle.Width / 2, keyTime));
                    top.KeyFrames.Add(new LinearDoubleKeyFrame(points[i].Y - vehicle.Height / 2, keyTime));
                }
                left.Completed += Animation_Completed;
                _runningAnimations++;
                vehicle.BeginAnimation(Canvas.LeftProperty, left);
                vehicle.BeginAnimation(Canvas.TopProperty, top);
            }

            if (_runningAnimations > 0)
            {
                ShowLayers(Visibility.Collapsed);
                _canvas.Visibility = Visibility.Visible;
            }
        }

        private void Animation_Completed(object sender, EventArgs e)
        {
            if (--_runningAnimations == 0)
            {
                _canvas.Children.Clear();
                ShowLayers(Visibility.Visible);
            }
        }

        private void Vehicle_Click(object sender, RoutedEventArgs e)
        {
            OnAnimationClicked?.Invoke(((Button)sender).DataContext);
        }

        private void ShowLayers(Visibility vis)
        {
            foreach (MapLayer layer in _layersToHide)
            {
                layer.Visibility = vis;
            }
        }
    }
}
