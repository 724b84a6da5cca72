/*
 * Maps a violation description to a solid brush by searching it for keywords. The brush is
 * transparent when the text is null, empty or matches none of them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class ViolationBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var result = Colors.Transparent;
                string violationText = (string)value;
                if (!string.IsNullOrEmpty(violationText))
                {
                    // The search is case-sensitive and runs in the order Capacity, Sch Late, OBT,
                    // Sch Early, so "Sch Late; OBT" gives magenta, not yellow.
                    if (violationText.Contains("Capacity"))
                        result = Colors.Red;
                    else if (violationText.Contains("Sch Late"))
                        result = Colors.Magenta;
                    else if (violationText.Contains("OBT"))
                        result = Colors.Yellow;
                    else if (violationText.Contains("Sch Early"))
                        result = Colors.Orange;
                }
                return new SolidColorBrush(result);
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
