/*
 * Picks a highlight brush for a GPS distance. A missing distance, or one within the application's
 * auto-arrive distance, gets no brush. A distance above 1 gets solid red, and one in between gets
 * a white-red-white gradient. Any failure also yields no brush.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class GPSDistBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object brush;
            try
            {
                // A boxed double unboxes to double?; a value of any other type throws here and is
                // caught below, so the result is null.
                var distance = (double?)value;

                // For example, with an auto-arrive distance of 0.1, a distance of 0.05 gets no
                // brush, 1.5 gets solid red and 0.5 falls through to the gradient.
                if (distance == null || distance <= ((App)Application.Current).AutoArriveDist)
                {
                    brush = null;
                }
                else if (distance > 1)
                {
                    brush = new SolidColorBrush(Colors.Red); ;
                }
                else
                {

                    var gradientStops = new GradientStopCollection();
                    var stop1 = new GradientStop();
                    var stop2 = new GradientStop();
                    var stop3 = new GradientStop();
                    stop1.Offset = 0;
                    stop2.Offset = 0.5;
                    stop3.Offset = 0.875;
                    stop1.Color = Colors.White;
                    stop2.Color = Colors.Red;
                    stop3.Color = Colors.White;
                    gradientStops.Add(stop1);
                    gradientStops.Add(stop2);
                    gradientStops.Add(stop3);
                    // Angle 0 runs the gradient left to right: white at the left edge, red at the
                    // centre, white again from 87.5% to the right edge.
                    brush = new LinearGradientBrush(gradientStops, 0);
                }
            }
            catch
            {
                brush = null;
            }
            return brush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
