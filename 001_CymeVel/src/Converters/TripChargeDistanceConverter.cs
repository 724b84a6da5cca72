/*
 * Formats a trip charge's quantity as display text, rounding it to the charge's own mileage
 * precision or, when that is unset, to the app-wide one. Unlike DistanceConverter it applies no
 * kilometre conversion. Any failure returns an empty string, and ConvertBack returns a double when
 * the text parses.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using SVModel;


namespace CymeVel.Converters
{
    public class TripChargeDistanceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return ConvertDistance(value);
        }

        private string ConvertDistance(object value)
        {
            try
            {
                var tripCharge = (TripCharge)value;
                decimal distance = decimal.Parse(tripCharge.Qty.ToString());
                double roundedValue;
                // A precision of 2 on the charge overrides the app setting, so a quantity of
                // 12.345 rounds to 12.34 under to-even rounding and prints "12.34".
                var mileagePrecision = tripCharge.MileagePrecision.HasValue ? tripCharge.MileagePrecision.Value : App.Current.MileagePrecision;
                if (mileagePrecision == 0)
                {
                    roundedValue = (double)(distance - decimal.Truncate(distance) >= 0.5m ? decimal.Truncate(distance) + decimal.One : decimal.Truncate(distance));
                }
                else
                {
                    roundedValue = (double)decimal.Round(distance, mileagePrecision);
                }
                return roundedValue.ToString("f" + mileagePrecision.ToString());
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
