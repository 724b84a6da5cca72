// Stand-in for Microsoft.Maps.MapControl.WPF (Bing Maps WPF control): a plain panel that keeps the view
// (center, zoom) and places its layers' children by Web Mercator projection; it draws no map tiles.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Maps.MapControl.WPF
{
    public abstract class MapMode
    {
    }

    public class RoadMode : MapMode
    {
    }

    public class AerialMode : MapMode
    {
        /// <summary>
        /// The labels flag is ignored here. In the control it chooses whether aerial imagery shows
        /// labels.
        /// </summary>
        public AerialMode(bool labels)
        {
        }
    }

    public class MapEventArgs : EventArgs
    {
    }

    public class Map : Grid
    {
        private const double TileSize = 256;

        public Map()
        {
            Background = Brushes.Transparent;
            ClipToBounds = true;
            Center = new Location(0, 0);
            ZoomLevel = 1;
            Mode = new RoadMode();
        }

        public event EventHandler<MapEventArgs> ViewChangeOnFrame;

        public Core.CredentialsProvider CredentialsProvider { get; set; }

        public MapMode Mode { get; set; }

        public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(
            "ZoomLevel", typeof(double), typeof(Map), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsArrange, OnViewChanged));

        public double ZoomLevel
        {
            get { return (double)GetValue(ZoomLevelProperty); }
            set { SetValue(ZoomLevelProperty, value); }
        }

        private static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            "Center", typeof(Location), typeof(Map), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsArrange, OnViewChanged));

        /// <summary>
        /// Center and its property are internal here, while the control's Center is public and
        /// settable. Outside code can move the view only through SetView.
        /// </summary>
        internal Location Center
        {
            get { return (Location)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        /// <summary>The center the view is moving to; views change at once here.</summary>
        public Location TargetCenter { get { return Center; } }

        public LocationRect BoundingRectangle
        {
            get
            {
                Location nw = ViewportPointToLocation(new Point(0, 0));
                Location se = ViewportPointToLocation(new Point(ActualWidth, ActualHeight));
                return new LocationRect(nw.Latitude, nw.Longitude, se.Latitude, se.Longitude);
            }
        }

        public void SetView(Location center, double zoomLevel)
        {
            Center = center;
            ZoomLevel = zoomLevel;
        }

        /// <summary>Centers the box and takes the highest zoom at which it fits the control.</summary>
        public void SetView(LocationRect boundingRectangle)
        {
            double width = ActualWidth > 0 ? ActualWidth : 512;
            double height = ActualHeight > 0 ? ActualHeight : 512;
            double zoom = 21;
            while (zoom > 1)
            {
                Point nw = Project(boundingRectangle.North, boundingRectangle.West, zoom);
                Point se = Project(boundingRectangle.South, boundingRectangle.East, zoom);
                if (se.X - nw.X <= width && se.Y - nw.Y <= height)
                {
                    break;
                }
                zoom--;
            }
            SetView(boundingRectangle.Center, zoom);
        }

        public Point LocationToViewportPoint(Location location)
        {
            Point c = Project(Center.Latitude, Center.Longitude, ZoomLevel);
            Point p = Project(location.Latitude, location.Longitude, ZoomLevel);
            return new Point(p.X - c.X + ActualWidth / 2, p.Y - c.Y + ActualHeight / 2);
        }

        public Location ViewportPointToLocation(Point viewportPoint)
        {
            Point c = Project(Center.Latitude, Center.Longitude, ZoomLevel);
            double mapSize = TileSize * Math.Pow(2, ZoomLevel);
            double x = (c.X + viewportPoint.X - ActualWidth / 2) / mapSize - 0.5;
            double y = 0.5 - (c.Y + viewportPoint.Y - ActualHeight / 2) / mapSize;
            double latitude = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            return new Location(latitude, 360 * x);
        }

        private static Point Project(double latitude, double longitude, double zoom)
        {
            latitude = Math.Max(-85.05112878, Math.Min(85.05112878, latitude));
            double sinLat = Math.Sin(latitude * Math.PI / 180);
            double mapSize = TileSize * Math.Pow(2, zoom);
            double x = (longitude + 180) / 360;
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            return new Point(x * mapSize, y * mapSize);
        }

        /// <summary>
        /// ViewChangeOnFrame is raised once for each Center or ZoomLevel change, because views
        /// change at once here. The control raises it on every frame of an animated change.
        /// </summary>
        private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Map map = (Map)d;
            foreach (UIElement child in map.Children)
            {
                child.InvalidateArrange();
            }
            if (map.ViewChangeOnFrame != null)
            {
                map.ViewChangeOnFrame(map, new MapEventArgs());
            }
        }
    }
}
