/*
 * Animates one marker and a time-and-speed label along the part of a GPS ping track that lies
 * inside the current map view, and reports the track length in miles. AnimateReturnDistanceInMiles
 * walks consecutive ping pairs. It builds keyframes for two storyboards kept in the parent
 * control's resources, and creates one-shot DispatcherTimers whose ticks step MaxDisplayedTime
 * through the pings recorded in _pingIdxList. While the animation runs, the given map layers are
 * collapsed; they are shown again and the canvas is hidden when the label storyboard completes.
 * GetReturnDistanceInMiles computes a length without animating, leaving out long jumps between
 * pings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using System.Windows.Threading;
using System.Security;
using SchAlgoLib.Model;
using CymeVel.User_Controls;

namespace CymeVel.Tools
{
    /// <summary>
    /// Raises PropertyChanged for MaxDisplayedTime; the label control created during animation gets
    /// this object as its DataContext.
    /// </summary>
    public class QuickVehicleAnimator : INotifyPropertyChanged
    {
        private string _MaxDisplayedTime;
        /// <summary>
        /// Text for the label: the ping time in the application's TimeFormatString, then the speed
        /// rounded by "F0", so 41.6 becomes "42 MPH".
        /// </summary>
        public string MaxDisplayedTime
        {
            get { return _MaxDisplayedTime; }
            set
            {
                _MaxDisplayedTime = value;
                OnPropertyChanged("MaxDisplayedTime");
            }
        }
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }       
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Indexes into _pingList, one per timer, read in order by myTimer_Tick; entries from an
        /// earlier run are trimmed when a new animation starts.
        /// </summary>
        private List<int> _pingIdxList = new List<int>();

        /// <summary>
        /// Timers of the animation now running; they are stopped and unhooked before a new run
        /// replaces this list.
        /// </summary>
        private List<DispatcherTimer> _dTimerList = new List<DispatcherTimer>();

        #region Member Variables

        /// <summary>
        /// Position in _pingIdxList of the entry the next timer tick will display; reset to 0 on
        /// each run.
        /// </summary>
        private int _pingIdx;

        private List<MapLayer> _layersToHide;
        private Canvas _canvas;
        private Map _mapControl;
        private UserControl _parentControl;
      
        private List<GPSPing> _pingList;
        private VehicleDisplayOptions _vehicDisplayOptions;

        #endregion Member Variables

        /// <summary>
        /// Keeps references to the caller's canvas, map, ping list and layer list; the pings are
        /// read in list order as one track.
        /// </summary>
        public QuickVehicleAnimator(UserControl parentControl, Canvas canvas,
             Map mapControl, List<GPSPing> pingList, VehicleDisplayOptions vehicDisplayOptions,
            List<MapLayer> layersToHide)
        {
            _parentControl = parentControl;
            _layersToHide = layersToHide;
            _canvas = canvas;
            _mapControl = mapControl;
            _pingList = pingList;
            _vehicDisplayOptions = vehicDisplayOptions;
        }
        /// <summary>
        /// Returns the summed length of every ping-to-ping segment in miles, whether or not the
        /// segment is on screen; with fewer than two pings it returns 0 and shows nothing after
        /// clearing the canvas.
        /// </summary>
        public double AnimateReturnDistanceInMiles()
        {
		    Storyboard labelStoryboard = new Storyboard();
		    Storyboard markerStoryboard = new Storyboard();

		    // Removes the previous run's label and marker before new ones with the same names are
		    // added.
		    _canvas.Children.Clear();

		    bool anySegmentShown = false;

		    int markerNumber = 1;
            DateTime now = DateTime.Now;
            DateTime firstShownTime = DateTime.MaxValue;
			DateTime lastShownTime = DateTime.MinValue;

		    int firstPingIdx = 0;

		    Button button = null;

            AniTimeControl1 maxTimeText = null;

		    DoubleAnimationUsingKeyFrames markerXFrames = null;
		    DoubleAnimationUsingKeyFrames markerYFrames = null;
		    DoubleAnimationUsingKeyFrames labelXFrames = null;
		    DoubleAnimationUsingKeyFrames labelYFrames = null;

		    Point originPoint = default(Point);

		    double totalMeters = 0.0;

			GeometricsBLL geometricsBLL = new GeometricsBLL();
		    WorldLine worldLine = new WorldLine(new WorldPoint(0.0, 0.0), new WorldPoint(0.0, 0.0));

                 // Timers for this run are collected here and only swapped into _dTimerList once
                 // something is shown.
                 List<DispatcherTimer> dTimerList = new List<DispatcherTimer>();

			if (_pingList.Count > 1)
		    {
		    	TimeSpan timeSpan = _pingList[_pingList.Count - 1].DateTime - _pingList[0].DateTime;
		    	double totalMiles = 0.0;
                

		    	// This total is not used further down; the return value comes from totalMeters instead.
		    	for (int i = firstPingIdx; i < _pingList.Count - 1; i++)
		    	{
		    		worldLine.A = geometricsBLL.ToWorld(_pingList[i].Latitude, _pingList[i].Longitude);
		    		worldLine.B = geometricsBLL.ToWorld(new NLocation(_pingList[i + 1].Latitude, _pingList[i + 1].Longitude));
		    		totalMiles += worldLine.DistanceInMeters();
		    	}

		    	totalMiles /= 1609.34; //Miles
                int pingCount = 1;

		    	TimeSpan beginTime = new TimeSpan();

		    	// Second pass over the same segments: each one adds to totalMeters and, if both
		    	// its pings are inside the map view, adds keyframes at the end of its animated
		    	// time.
		    	for (int j = firstPingIdx; j < _pingList.Count - 1; j++)
		    	{
		    		worldLine.A = geometricsBLL.ToWorld(new NLocation(_pingList[j].Latitude, _pingList[j].Longitude));
		    		worldLine.B = geometricsBLL.ToWorld(new NLocation(_pingList[j + 1].Latitude, _pingList[j + 1].Longitude));

		    		double segmentKm = worldLine.DistanceInMeters() / 1000.0;
		    		double segmentSeconds = 0.0;

		    		// Segments of 0.25 km or less get no time, so their keyframe shares the
		    		// previous one's time. Longer ones take 1/(km*1.5) seconds: 2 km gives 1/3 s,
		    		// 0.5 km about 1.33 s.
		    		if (segmentKm > 0.25)
		    		{
		    			segmentSeconds = 1.0 / (segmentKm * 1.5);
		    		}

		    		totalMeters += worldLine.DistanceInMeters();

		    		DateTime fromTime = _pingList[j].DateTime;
		    		DateTime toTime = _pingList[j + 1].DateTime;

		    		Location fromLocation = new Location(_pingList[j].Latitude, _pingList[j].Longitude);
		    		Location toLocation = new Location(_pingList[j + 1].Latitude, _pingList[j + 1].Longitude);

		    		// Segments with either end outside the visible map are not animated and add
		    		// nothing to beginTime.
		    		if (AnimationTools.LocInRect(_mapControl.BoundingRectangle, fromLocation) && AnimationTools.LocInRect(_mapControl.BoundingRectangle, toLocation))
		    		{
		    			if (fromTime < firstShownTime)
		    			{
		    				firstShownTime = fromTime;
		    			}

		    			if (toTime > lastShownTime)
		    			{
		    				lastShownTime = toTime;
		    			}

		    			// Both points get the same 9.5-pixel shift, so it cancels in the offsets
		    			// below and only affects where the label and marker are first placed.
		    			Point fromPoint = _mapControl.LocationToViewportPoint(fromLocation);
		    			fromPoint.X -= 9.5;
		    			fromPoint.Y -= 9.5;

		    			Point toPoint = _mapControl.LocationToViewportPoint(toLocation);
		    			toPoint.X -= 9.5;
		    			toPoint.Y -= 9.5;

		    			// Label and marker are created once, at the start of the first visible
		    			// segment, and that point becomes the origin for all later offsets.
		    			if (button == null)
		    			{
		    				maxTimeText = new AniTimeControl1 { DataContext = this, Name = "txtDspControl" };                                   

		    				maxTimeText.SetValue(UIElement.RenderTransformOriginProperty, new Point(0.5, 0.5));
		    				maxTimeText.SetValue(Canvas.TopProperty, fromPoint.Y);
		    				maxTimeText.SetValue(Canvas.LeftProperty, fromPoint.X);

		    				TransformGroup labelTransforms = new TransformGroup();
		    				labelTransforms.Children.Add(new TranslateTransform());

		    				maxTimeText.SetValue(UIElement.RenderTransformProperty, labelTransforms);

		    				_canvas.Children.Add(maxTimeText);
		    				button = CreateButton(_pingList[j]);

		    				button.SetValue(UIElement.RenderTransformOriginProperty, new Point(0.5, 0.5));
		    				button.Name = "btn" + markerNumber;

		    				button.SetValue(Canvas.TopProperty, fromPoint.Y);
		    				button.SetValue(Canvas.LeftProperty, fromPoint.X);

		    				TransformGroup markerTransforms = new TransformGroup();
		    				markerTransforms.Children.Add(new TranslateTransform());

		    				button.SetValue(UIElement.RenderTransformProperty, markerTransforms);

		    				_canvas.Children.Add(button);

		    				originPoint = fromPoint;
		    			}

		    			// Keyframe values are translations from the creation point, since the
		    			// Canvas position stays fixed and only the TranslateTransform moves.
		    			double offsetX = toPoint.X - originPoint.X;
		    			double offsetY = toPoint.Y - originPoint.Y;

		    			// Targets are resolved by name, so the label is always "txtDspControl" and
		    			// the marker "btn1" (markerNumber never changes).
		    			if (markerXFrames == null)
		    			{
		    				labelXFrames = new DoubleAnimationUsingKeyFrames();
		    				labelXFrames.SetValue(Storyboard.TargetNameProperty, "txtDspControl");
		    				labelXFrames.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.X)"));
		    				labelYFrames = new DoubleAnimationUsingKeyFrames();
		    				labelYFrames.SetValue(Storyboard.TargetNameProperty, "txtDspControl");
		    				labelYFrames.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"));
		    				labelStoryboard.Children.Add(labelXFrames);
		    				labelStoryboard.Children.Add(labelYFrames);

		    				markerXFrames = new DoubleAnimationUsingKeyFrames();
		    				markerXFrames.SetValue(Storyboard.TargetNameProperty, button.Name);
		    				markerXFrames.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.X)"));
		    				markerYFrames = new DoubleAnimationUsingKeyFrames();
		    				markerYFrames.SetValue(Storyboard.TargetNameProperty, button.Name);
		    				markerYFrames.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)"));
		    				markerStoryboard.Children.Add(markerXFrames);
		    				markerStoryboard.Children.Add(markerYFrames);
		    			}

		    			// Key times are cumulative: segments of 0.5 s, 0 s and 1 s put keyframes
		    			// at 0.5, 0.5 and 1.5 s.
		    			beginTime += TimeSpan.FromSeconds(segmentSeconds);

		    			EasingDoubleKeyFrame markerXKeyFrame = new EasingDoubleKeyFrame();
		    			markerXKeyFrame.KeyTime = beginTime;
		    			markerXKeyFrame.Value = offsetX;

		    			markerXFrames.KeyFrames.Add(markerXKeyFrame);

		    			EasingDoubleKeyFrame markerYKeyFrame = new EasingDoubleKeyFrame();
		    			markerYKeyFrame.KeyTime = beginTime;
		    			markerYKeyFrame.Value = offsetY;

		    			markerYFrames.KeyFrames.Add(markerYKeyFrame);

		    			EasingDoubleKeyFrame labelXKeyFrame = new EasingDoubleKeyFrame();
		    			labelXKeyFrame.KeyTime = beginTime;
		    			labelXKeyFrame.Value = offsetX;

		    			labelXFrames.KeyFrames.Add(labelXKeyFrame);

		    			EasingDoubleKeyFrame labelYKeyFrame = new EasingDoubleKeyFrame();
		    			labelYKeyFrame.KeyTime = beginTime;
		    			labelYKeyFrame.Value = offsetY;

		    			labelYFrames.KeyFrames.Add(labelYKeyFrame);

                        //
                        // test if timer should be added
                        // 
                        bool addTimer = false;
                        // A timer is added only when the running time is at least one second past
                        // the last timer's interval, so intervals rise by a second or more and
                        // ticks arrive in list order. Key times 0.4, 1.0 and 1.5 add timers at 0.4
                        // and 1.5.
                        if (dTimerList.Count == 0)
                        {
                            addTimer = true;
                        }
                        else
                        {
                            double totalSeconds = beginTime.TotalSeconds;
                            if ((totalSeconds - dTimerList[dTimerList.Count - 1].Interval.TotalSeconds)  >= 1)
                            {
                                addTimer = true;
                            }
                        }

                        if (addTimer)
                        {
                            // Records j, the starting ping of this segment, whose time and speed
                            // the matching tick will show.
                            _pingIdxList.Add(j);
                            DispatcherTimer dispatcherTimer = new DispatcherTimer();
                            dispatcherTimer.Interval = beginTime;
                            dispatcherTimer.Tick += myTimer_Tick;
                            dTimerList.Add(dispatcherTimer);
                        }

                        anySegmentShown = true;
		    			pingCount++;
		    		}
		    	}
		    }

		    // When no segment was visible, nothing is started, the layers keep their visibility,
		    // and only the distance is returned.
		    if (anySegmentShown)
		    {
		    	TimeSpan shownTimeSpan = lastShownTime - firstShownTime;

		    	// Earlier storyboards under the same keys are stopped and removed first, since
		    	// adding a resource under an existing key fails.
		    	if (_parentControl.Resources["StoryboardAnnimateBusses2"] != null)
		    	{
		    		((Storyboard)_parentControl.Resources["StoryboardAnnimateBusses2"]).Stop();
		    		_parentControl.Resources.Remove("StoryboardAnnimateBusses2");
		    	}

		    	if (_parentControl.Resources["StoryboardAnnimateBusses3"] != null)
		    	{
		    		((Storyboard)_parentControl.Resources["StoryboardAnnimateBusses3"]).Stop();
		    		_parentControl.Resources.Remove("StoryboardAnnimateBusses3");
		    	}

		    	_canvas.Visibility = Visibility.Visible;

                // Old timers are stopped and unhooked so they cannot advance _pingIdx against the
                // new index list.
                foreach (var oldTimer in _dTimerList)
                {
                    oldTimer.Stop();
                    oldTimer.Tick -= myTimer_Tick;
                }
                // _pingIdxList only grows during the loop, so this run's entries sit at the end;
                // removing everything before them keeps just those. Three old entries plus four
                // new leave the four new.
                _pingIdxList.RemoveRange(0, _pingIdxList.Count - dTimerList.Count);
                _dTimerList = dTimerList;

                _pingIdx = 0;
                // Until the first tick, the label shows the first ping of the whole list, not the
                // first visible one.
                MaxDisplayedTime = _pingList[_pingIdx].DateTime.ToString(((App)Application.Current).TimeFormatString) + " " + _pingList[_pingIdx].Speed.ToString("F0") + " MPH";

                // Only the label storyboard's completion restores the layers and hides the canvas.
                labelStoryboard.Completed += StoryboardAnimateBusses_Completed;
                markerStoryboard.Completed += StoryboardAnimateBusses1_Completed;
		    	_parentControl.Resources.Add("StoryboardAnnimateBusses2", labelStoryboard);
		    	_parentControl.Resources.Add("StoryboardAnnimateBusses3", markerStoryboard);
		    	_canvas.Visibility = Visibility.Visible;

                // Timers start together with the storyboards, so each interval, equal to a key
                // time, elapses about when the marker reaches that keyframe.
                foreach (var dTimer in dTimerList) 
                    dTimer.Start();

		    	labelStoryboard.Begin();
		    	markerStoryboard.Begin();

		    	// Collapses the given layers while the animation plays;
		    	// StoryboardAnimateBusses_Completed makes them visible again.
		    	ShowLayers(Visibility.Collapsed);
		    }
		    // Converts at 1609.34 meters per mile, so 3218.68 m returns 2.0.
		    return totalMeters / 1609.34;
		}
        /// <summary>
        /// Sums the same segments without animating, leaving out any single segment of 3200 m or
        /// more. Segments of 1000, 5000 and 2000 m give 3000 m, about 1.86 miles.
        /// </summary>
        public double GetReturnDistanceInMiles()
        {

            int firstPingIdx = 0;
            double totalMeters = 0.0;

            GeometricsBLL geometricsBLL = new GeometricsBLL();
            WorldLine worldLine = new WorldLine(new WorldPoint(0.0, 0.0), new WorldPoint(0.0, 0.0));

            if (_pingList.Count > 1)
            {
                TimeSpan timeSpan = _pingList[_pingList.Count - 1].DateTime - _pingList[0].DateTime;


                for (int i = firstPingIdx; i < _pingList.Count - 1; i++)
                {
                    worldLine.A = geometricsBLL.ToWorld(_pingList[i].Latitude, _pingList[i].Longitude);
                    worldLine.B = geometricsBLL.ToWorld(new NLocation(_pingList[i + 1].Latitude, _pingList[i + 1].Longitude));
                    double distance = worldLine.DistanceInMeters();
                    // CATCH ERROR gps with distance greater then 2 miles (3200)
                    if (distance < 3200)
                        totalMeters += distance;
                }
            }
            return totalMeters / 1609.34;
        }

        #region Animation Event Trapping

        /// <summary>
        /// Marker storyboard completion does nothing; cleanup is handled when the label storyboard
        /// completes.
        /// </summary>
        private void StoryboardAnimateBusses1_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each timer fires once: it shows its recorded ping, then stops and unhooks itself.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {            
            // Reads the entry at _pingIdx, then advances it for the next tick.
            var ping = _pingList[_pingIdxList[_pingIdx++]];

            MaxDisplayedTime = ping.DateTime.ToString(((App)Application.Current).TimeFormatString)
                        + " " + ping.Speed.ToString("F0") + " MPH";

            DispatcherTimer dt = (DispatcherTimer)sender;
            dt.Stop();
            dt.Tick -= myTimer_Tick;
        }

        private Button CreateButton(GPSPing ePoint)
        {
            var button = new Button();
            button.Style = (Style)((App)Application.Current).Resources["RoundButtonBlue1"];
            button.Opacity = .75;

            return button;
        }

        /// <summary>
        /// Runs when the label storyboard ends: brings back the collapsed map layers and hides the
        /// animation canvas.
        /// </summary>
        private void StoryboardAnimateBusses_Completed(object sender, EventArgs e)
        {
            ShowLayers(Visibility.Visible);
            _canvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Applies the visibility to every layer in the list passed to the constructor.
        /// </summary>
        private void ShowLayers(Visibility vis)
        {
            foreach (MapLayer mapLayer in _layersToHide)
            {
                mapLayer.Visibility = vis;
            }
        }

        #endregion Animation Event Trapping
    }
}
