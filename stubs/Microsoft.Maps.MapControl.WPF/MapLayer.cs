// Stand-in for Microsoft.Maps.MapControl.WPF (Bing Maps WPF control): a layer that places each child at
// its location on the map that holds it, and the polyline/polygon shapes drawn through those locations.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Maps.MapControl.WPF
{
    public class MapLayer : Canvas
    {
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached(
            "Position", typeof(Location), typeof(MapLayer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty PositionOriginProperty = DependencyProperty.RegisterAttached(
            "PositionOrigin", typeof(PositionOrigin), typeof(MapLayer), new FrameworkPropertyMetadata(PositionOrigin.TopLeft, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static void SetPosition(DependencyObject element, Location location)
        {
            element.SetValue(PositionProperty, location);
        }

        /// <summary>
        /// GetPosition, SetPositionOrigin and GetPositionOrigin are private here, while the
        /// control's MapLayer offers them publicly. Outside code can set an origin only through the
        /// three-argument AddChild.
        /// </summary>
        private static Location GetPosition(DependencyObject element)
        {
            return (Location)element.GetValue(PositionProperty);
        }

        private static void SetPositionOrigin(DependencyObject element, PositionOrigin origin)
        {
            element.SetValue(PositionOriginProperty, origin);
        }

        private static PositionOrigin GetPositionOrigin(DependencyObject element)
        {
            return (PositionOrigin)element.GetValue(PositionOriginProperty);
        }

        public void AddChild(UIElement element, Location location)
        {
            SetPosition(element, location);
            Children.Add(element);
        }

        public void AddChild(UIElement element, Location location, PositionOrigin origin)
        {
            SetPositionOrigin(element, origin);
            AddChild(element, location);
        }

        internal Map ParentMap
        {
            get
            {
                DependencyObject d = VisualTreeHelper.GetParent(this);
                while (d != null && !(d is Map))
                {
                    d = VisualTreeHelper.GetParent(d);
                }
                return (Map)d;
            }
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Map map = ParentMap;
            foreach (UIElement child in Children)
            {
                Location location = GetPosition(child);
                if (map == null || location == null || child is MapShapeBase)
                {
                    child.Arrange(new Rect(new Point(0, 0), arrangeSize));
                    continue;
                }
                PositionOrigin origin = GetPositionOrigin(child);
                Point p = map.LocationToViewportPoint(location);
                Size size = child.DesiredSize;
                child.Arrange(new Rect(new Point(p.X - origin.X * size.Width, p.Y - origin.Y * size.Height), size));
            }
            return arrangeSize;
        }
    }

    public abstract class MapShapeBase : Shape
    {
        public MapShapeBase()
        {
            Locations = new LocationCollection();
        }

        /// <summary>
        /// Locations is a plain property here, not a dependency property as in the control, so it
        /// cannot be bound or styled in XAML.
        /// </summary>
        public LocationCollection Locations { get; set; }

        protected abstract bool IsClosed { get; }

        protected override Geometry DefiningGeometry
        {
            get
            {
                Map map = null;
                DependencyObject d = VisualTreeHelper.GetParent(this);
                while (d != null && map == null)
                {
                    map = d as Map;
                    d = VisualTreeHelper.GetParent(d);
                }
                if (map == null || Locations == null || Locations.Count == 0)
                {
                    return Geometry.Empty;
                }
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext ctx = geometry.Open())
                {
                    ctx.BeginFigure(map.LocationToViewportPoint(Locations[0]), IsClosed, IsClosed);
                    ctx.PolyLineTo(Locations.Skip(1).Select(l => map.LocationToViewportPoint(l)).ToList(), true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }
    }

    public class MapPolyline : MapShapeBase
    {
        protected override bool IsClosed { get { return false; } }
    }

    public class MapPolygon : MapShapeBase
    {
        protected override bool IsClosed { get { return true; } }
    }
}
