/*
 * Wraps a Bing Maps WPF map (mapMain) and a navigation control (mapNavControl) in one user
 * control, so callers can set the view, switch road or aerial mode and zoom through a slider. The
 * slider and the map zoom follow each other: slider changes set the map's zoom level, and
 * view-change frames and SetView calls copy the zoom back to the slider. Before the map has
 * loaded, SetView only stores the target and waits for the map's Loaded event. If the map throws
 * while setting the view, the target is kept and applied on the next size change that has a
 * non-zero size.
 */
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace CymeVel.User_Controls
{
    public partial class NavigableMap : UserControl
    {
        /// <summary>
        /// Pending center and zoom, kept for SetView(Location, double) when it has to wait for a
        /// Loaded or SizeChanged callback.
        /// </summary>
        private Location _loc;
        private double _zoom;
        /// <summary>
        /// Pending padded rectangle, kept for SetView(LocationRect) when it has to wait for a
        /// Loaded or SizeChanged callback.
        /// </summary>
        private LocationRect _locR;
        /// <summary>
        /// Holds the ApplicationId from the credentials callback, and stays null until that
        /// callback runs.
        /// </summary>
        public string _mapSessionId;
        private bool mapLoaded;
        /// <summary>
        /// These events hide the UIElement events of the same name and are raised with mapMain as
        /// sender.
        /// </summary>
        public event EventHandler<EventArgs> MouseMove;
        public event EventHandler<EventArgs> MouseLeftButtonDown;
        public bool isMapLoaded => mapLoaded;

        public Cursor Cursor
        {
            get { return mapMain.Cursor; }
            set { mapMain.Cursor = value; }
        }

        public Microsoft.Maps.MapControl.WPF.Core.CredentialsProvider CredentialsProvider
        {
            get { return mapMain.CredentialsProvider; }
            set { mapMain.CredentialsProvider = value; }
        }

        public UIElementCollection Children
        {
            get { return mapMain.Children; }
        }

        public Location ViewportPointToLocation(Point viewportPoint)
        {
            return mapMain.ViewportPointToLocation(viewportPoint);
        }

        public NavigableMap()
        {
            InitializeComponent();
            mapMain.DataContext = DataContext;
            mapNavControl.AerialClick += mapNavControl_AerialClick;
            mapNavControl.RoadClick += mapNavControl_RoadClick;
            mapNavControl.SliderChanged += mapNavControl_SliderChanged;
            // The session id is only stored inside this callback, so it is not set at a fixed
            // point in construction.
            mapMain.CredentialsProvider.GetCredentials(c =>
            {
                _mapSessionId = c.ApplicationId;
            });
        }

        #region Navigation Map Control Events

        void mapNavControl_SliderChanged(object sender, double e)
        {
            mapMain.ZoomLevel = e;
        }

        void mapNavControl_RoadClick(object sender, MouseButtonEventArgs e)
        {
            mapMain.Mode = new Microsoft.Maps.MapControl.WPF.RoadMode();
        }

        void mapNavControl_AerialClick(object sender, MouseButtonEventArgs e)
        {
            mapMain.Mode = new Microsoft.Maps.MapControl.WPF.AerialMode(true);
        }

        private void mapMain_MouseMove(object sender, MouseEventArgs e)
        {
            // The event is marked handled only when something subscribes, so without subscribers
            // it keeps bubbling as usual.
            if (MouseMove != null)
            {
                MouseMove(mapMain, e);
                e.Handled = true;
            }
        }

        private void mapMain_ViewChangeOnFrame(object sender, MapEventArgs e)
        {
            // Any exception from updating the slider during a view-change frame is swallowed, so
            // the frame still ends normally.
            try
            {
                mapNavControl.zoomslider.Value = mapMain.ZoomLevel;
            }
            catch { }
        }

        /// <summary>
        /// Lets a NavigableMap be passed where a Map is expected, by handing over the inner
        /// mapMain.
        /// </summary>
        public static implicit operator Map(NavigableMap m)
        {
            return m.mapMain;
        }

        #endregion

        #region Map Main Events

        private void mapMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseLeftButtonDown != null)
            {
                MouseLeftButtonDown(mapMain, e);
                e.Handled = true;
            }
        }
        #endregion

        #region Other Events
        public void SetView(LocationRect r)
        {
            // Pads each side by 5% of the rectangle's span. For example, North 10 and South 0 give
            // latHeight 5, so the box becomes 10.5 to -0.5.
            var latHeight = Math.Abs(r.North - r.South) / 2;
            r.North += latHeight * 0.1;
            r.South -= latHeight * 0.1;
            var lngHeight = Math.Abs(r.West - r.East) / 2;
            r.East += lngHeight * 0.1;
            r.West -= lngHeight * 0.1;

            // Before the map has loaded, the padded rectangle is stored and the view is set from
            // the Loaded handler.
            if (!mapLoaded)
            {
                _locR = r;
                mapMain.Loaded += mapMain_LoadedSetViewLocRect;
                return;
            }

            // Loaded only first time the map is loaded, afterwards loaded will not be invoked when Map really loads so previous code chunk would not work
            // after previous map load
            try
            {
                mapMain.SetView(r);
                mapNavControl.zoomslider.Value = mapMain.ZoomLevel;
            }
            catch (Exception)
            {
                // On any exception, the rectangle is kept and retried once on the map's next size
                // change.
                _locR = r;
                mapMain.SizeChanged += mapMain_SizeChanged2;
            }
        }

        void mapMain_LoadedSetViewLocRect(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the handler runs only once per deferred call.
            mapMain.Loaded -= mapMain_LoadedSetViewLocRect;
            SetView(_locR);
        }

        public void SetView(Location center, double zoom)
        {
            if (!mapLoaded)
            {
                _loc = center;
                _zoom = zoom;
                mapMain.Loaded += mapMain_LoadedSetViewLocZoom;
                return;
            }

            // Loaded only first time the map is loaded, afterwards loaded will not be invoked when Map really loads so previous code chunk would not work
            // after previous map load
            try
            {
                _loc = center;
                _zoom = zoom;
                mapMain.SetView(center, zoom);
                mapNavControl.zoomslider.Value = zoom;
            }
            catch (Exception ex)
            {
                // Only an InvalidOperationException schedules a retry on size change; any other
                // exception drops the request.
                if (ex is InvalidOperationException)
                {
                    mapMain.SizeChanged += mapMain_SizeChanged;
                    _loc = center;
                    _zoom = zoom;
                }
                return;
            }

            //previous zoom methods were not moving 
            //to proper location, so added the below code
            //as a last resort
            if (mapMain.TargetCenter != center)
            {
                mapMain.SetView(center, zoom);
            }
        }

        void mapMain_LoadedSetViewLocZoom(object sender, RoutedEventArgs e)
        {
            mapMain.Loaded -= mapMain_LoadedSetViewLocZoom;
            SetView(_loc, _zoom);
            mapNavControl.zoomslider.Value = _zoom;
        }

        private void NavigableMap_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps mapMain bound to the same data context as this control, because the
            // constructor copies only the value it has at that time.
            mapMain.DataContext = e.NewValue;
        }

        void mapMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This is a one-shot handler: it unsubscribes before the size check, so a zero-sized
            // change drops the pending view instead of waiting again.
            mapMain.SizeChanged -= mapMain_SizeChanged;
            if (e.NewSize.Height == 0 || e.NewSize.Width == 0)
                return;
            try
            {
                mapMain.SetView(_loc, _zoom);
                mapNavControl.zoomslider.Value = mapMain.ZoomLevel;
            }
            catch (NullReferenceException) { }
        }

        void mapMain_SizeChanged2(object sender, SizeChangedEventArgs e)
        {
             mapMain.SizeChanged -= mapMain_SizeChanged2;
            if (e.NewSize.Height == 0 || e.NewSize.Width == 0)
                return;
            try
            {
                mapMain.SetView(_locR);
                // The slider is left unchanged when the map reports a NaN zoom level after fitting
                // the rectangle.
                if (!double.IsNaN(mapMain.ZoomLevel))
                {
                    mapNavControl.zoomslider.Value = mapMain.ZoomLevel;
                }
            }
            catch (NullReferenceException) { }
        }

        #endregion
        private void mapMain_Loaded(object sender, RoutedEventArgs e)
        {
            // Once this is set, SetView applies views right away instead of waiting for Loaded.
            mapLoaded = true;
        }
    }
}
