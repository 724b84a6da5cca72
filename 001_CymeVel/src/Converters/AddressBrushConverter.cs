/*
 * Builds a horizontal gradient brush that flags an address whose latitude or longitude is exactly
 * zero. A flagged address gets a red band fading to white on both sides. Otherwise every stop is
 * transparent, so nothing shows. ConvertBack returns its input unchanged.
 */
using SchAlgoLib.Model;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class AddressBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var eAddress = (NAddressLocation)value;
                Color result = Colors.Transparent;
                bool hasViolation = false;
                // Either coordinate being exactly 0 is enough, so (0, 45.2) is flagged as well as
                // (0, 0).
                if (eAddress.Latitude == 0 || eAddress.Longitude == 0)
                {
                    result = Colors.Red;
                    hasViolation = true;
                }
                var gStops = new GradientStopCollection();
                GradientStop gs0 = new GradientStop();
                GradientStop gs1 = new GradientStop();
                GradientStop gs2 = new GradientStop();
                gs0.Offset = 0.0;
                gs1.Offset = 0.5;
                // The offsets 0, 0.5 and 0.875 put the colour in the middle. Past 0.875 the brush
                // pads with the last stop, so the right end stays white.
                gs2.Offset = 0.875;
                if (hasViolation)
                {
                    gs0.Color = Colors.White;
                    gs1.Color = result;
                    gs2.Color = Colors.White;
                }
                else
                {
                    gs0.Color = Colors.Transparent;
                    gs1.Color = Colors.Transparent;
                    gs2.Color = Colors.Transparent;
                }
                gStops.Add(gs0);
                gStops.Add(gs1);
                gStops.Add(gs2);

                return new LinearGradientBrush(gStops, 0.0);
            }
            catch
            {
                // Any exception, such as a value of another type, makes the converter return null
                // instead of a brush.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
