/*
 * Formats a distance for display: it converts to kilometres when the client setting asks for them,
 * rounds to the app's mileage precision and returns text. Any failure yields an empty string.
 * ConvertBack returns a double when the text parses.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace CymeVel.Converters
{
    public class DistanceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return ConvertDistance(value);
        }

        public string ConvertDistance(object value)
        {
            try
            {
            decimal distance = decimal.Parse(value.ToString());
            if (App.Current.ClientInfo.KilometerOrMileIsKilometer) // km
                distance = distance * 1.60934m;
            double roundedValue;
            if (App.Current.MileagePrecision == 0)
            {
                // Rounds halves upward by hand, so 2.5 gives 3 where decimal.Round's default
                // to-even rounding would give 2.
                roundedValue = (double)(distance - decimal.Truncate(distance) >= 0.5m ? decimal.Truncate(distance) + decimal.One : decimal.Truncate(distance));
            }
            else
            {
                roundedValue = (double)decimal.Round(distance, App.Current.MileagePrecision);
            }
            // The number of format digits matches the precision, so 10 miles shown as kilometres
            // at precision 1 becomes 16.0934, then "16.1".
            return roundedValue.ToString("f" + App.Current.MileagePrecision.ToString());
            }
            catch { return String.Empty; }
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {    
            double parsed;
            if (double.TryParse(value.ToString(), out parsed))
                return parsed;

            return value;
        }
    }
}
