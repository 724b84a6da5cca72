/*
 * Picks a background brush for an event's address location. When latitude or longitude is zero it
 * returns a horizontal white-red-white gradient; otherwise it returns null, so the bound element
 * gets no brush. A failed cast or a null value is caught and also yields null. ConvertBack passes
 * the value through unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using SchAlgoLib;
using SchAlgoLib.Model;

namespace CymeVel.Converters
{
    public class EventLocationBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            try
            {
                NAddressLocation addressLocation = (NAddressLocation)value;

                if (addressLocation.Latitude == 0 || addressLocation.Longitude == 0)
                {
                    GradientStopCollection gradientStops = new GradientStopCollection();
                    GradientStop gradientStop1 = new GradientStop();
                    GradientStop gradientStop2 = new GradientStop();
                    GradientStop gradientStop3 = new GradientStop();
                    // The last stop sits at 0.875, so the final eighth of the width stays white
                    // past it.
                    gradientStop1.Offset = 0;
                    gradientStop2.Offset = .5;
                    gradientStop3.Offset = .875;
                    gradientStop1.Color = Colors.White;
                    gradientStop2.Color = Colors.Red;
                    gradientStop3.Color = Colors.White;
                    gradientStops.Add(gradientStop1);
                    gradientStops.Add(gradientStop2);
                    gradientStops.Add(gradientStop3);
                    return new LinearGradientBrush(gradientStops, 0.0);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // A null value, or one of another type, throws on the cast or the property read
                // and ends here.
                return null;
            }
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
