/*
 * WPF binding converters for times, dates and currency amounts. Convert takes a DateTime, or
 * anything whose text parses in the binding's culture, and gives empty text for null or unparsable
 * input. ConvertBack parses text back to a value: time and date give null when parsing fails, and
 * currency hands back the input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CymeVel.Converters
{
    /// <summary>
    /// A time of day in the client's time format (App.TimeFormatString); no value gives empty text.
    /// </summary>
    public class TimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value as DateTime? has a value only for a boxed DateTime; strings and other types go
            // on to the parse below.
            DateTime? time = value as DateTime?;
            if (!time.HasValue)
            {
                DateTime parsed;
                // Null is checked first because value.ToString() would throw on it.
                if (value == null || !DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None, out parsed))
                {
                    return string.Empty;
                }
                time = parsed;
            }
            // The format string is read from App.Current on each conversion, not stored in the
            // converter.
            return time.Value.ToString(App.Current.TimeFormatString, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime parsed;
            if (value != null && DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None, out parsed))
            {
                return parsed;
            }
            return null;
        }
    }

    /// <summary>A date as the short date of the culture; no value gives empty text.</summary>
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime? date = value as DateTime?;
            if (!date.HasValue)
            {
                DateTime parsed;
                if (value == null || !DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None, out parsed))
                {
                    return string.Empty;
                }
                date = parsed;
            }
            return date.Value.ToString("d", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime parsed;
            if (value != null && DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None, out parsed))
            {
                // The time of day is dropped, so the bound value holds only the date.
                return parsed.Date;
            }
            return null;
        }
    }

    /// <summary>An amount as currency of the culture; text that is not a number gives empty text.</summary>
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal amount;
            // NumberStyles.Any accepts currency symbols, thousands separators and parentheses, so
            // text that is already formatted converts again.
            if (value == null || !decimal.TryParse(value.ToString(), NumberStyles.Any, culture, out amount))
            {
                return string.Empty;
            }
            return amount.ToString("C", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal amount;
            if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Currency, culture, out amount))
            {
                return amount;
            }
            // Text that does not parse is handed back as it came, unlike the date and time
            // converters, which return null.
            return value;
        }
    }
}
