/*
 * Summarises a run's events into one gradient brush coloured by the most serious violation among
 * them. Categories are tested in a fixed order: capacity (red), schedule late (magenta), OBT
 * (yellow), then schedule early (orange). The first category with any matching event wins. A run
 * with no violations gets a fully transparent brush. These colours match the ones
 * ViolationBrushConverter gives for violation text.
 */
using SchAlgoLib.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class RunViolationBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color colorVoilation = Colors.Transparent;
            bool hasVoilation = false;
            var schRun = (Model.SchRun)value;
            // For example, a run with one OBT event and one capacity event is red, because
            // capacity is checked first. Each test scans Events again from the start.
            if (schRun.Events.Where(schEvent => schEvent.HasCapacityViolation).Count() > 0)
            {
                colorVoilation = Colors.Red;
                hasVoilation = true;
            }
            else if (schRun.Events.Where(schEvent => schEvent.HasSchLateViolation).Count() > 0)
            {
                colorVoilation = Colors.Magenta;
                hasVoilation = true;
            }
            else if (schRun.Events.Where(schEvent => schEvent.HasOBTViolation).Count() > 0)
            {
                colorVoilation = Colors.Yellow;
                hasVoilation = true;
            }
            else if (schRun.Events.Where(schEvent => schEvent.HasSchEarlyViolation).Count() > 0)
            {
                colorVoilation = Colors.Orange;
                hasVoilation = true;
            }
            // There is no try/catch here, so a null value or null Events throws to the binding
            // instead of returning null.
            var gStops = new GradientStopCollection();
            GradientStop gs0 = new GradientStop();
            GradientStop gs1 = new GradientStop();
            GradientStop gs2 = new GradientStop();
            gs0.Offset = 0.0;
            gs1.Offset = 0.5;
            gs2.Offset = 0.875;
            if (hasVoilation)
            {
                gs0.Color = Colors.White;
                gs1.Color = colorVoilation;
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

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
