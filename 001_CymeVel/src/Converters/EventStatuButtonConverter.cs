/*
 * Picks a flag button style from the application's resources to show an event's progress: red once
 * it has been performed, blue once it has arrived, green otherwise.
 */
using CymeVel.Model;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CymeVel.Converters
{
    public class EventStatuButtonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            var schEvent = (SchEvent)value;
            // Performed is checked first, so an event with both timestamps set shows red rather
            // than blue. A null value returns null.
            if (schEvent.PerformDateTime.HasValue)
                return (Style)((App)Application.Current).Resources["ButtonFlagRed"];
            else if (schEvent.ArriveDateTime.HasValue)
                return (Style)((App)Application.Current).Resources["ButtonFlagBlue"];
            else
                return (Style)((App)Application.Current).Resources["ButtonFlagGreen"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
