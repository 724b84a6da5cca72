/*
 * Turns a run into a gradient brush that warns when the vehicle's last GPS ping is stale. It looks
 * up the latest ping by run id in the application-wide DictVehicleLastGPS and compares its time
 * with UtilTool.NowForClient(). A ping older than ten minutes gives a red band between white
 * edges, and anything else gives a fully transparent brush.
 */
using CymeVel.Model;
using CymeVel.Tools;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class GPSCurrentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                Color result = Colors.Transparent;
                bool hasViolation = false;
                var schRun = (SchRun)value;
                SVModel.GPSPing gPSPing = null;
                // A run with no recorded ping is not flagged, and its brush stays transparent.
                if (((App)Application.Current).DictVehicleLastGPS.ContainsKey(schRun.RunId))
                {
                    gPSPing = ((App)Application.Current).DictVehicleLastGPS[schRun.RunId];
                }
                if (gPSPing != null)
                {
                    // TotalMinutes is fractional, so a ping 10.5 minutes old is flagged but one
                    // exactly 10 minutes old is not. A ping stamped later than now gives a
                    // negative span and is not flagged.
                    if ((UtilTool.NowForClient() - gPSPing.DateTime).TotalMinutes > 10)
                    {
                        result = Colors.Red;
                        hasViolation = true;
                    }
                }
				var gstops = new GradientStopCollection();
				GradientStop gs0 = new GradientStop();
                GradientStop gs1 = new GradientStop();
                GradientStop gs2 = new GradientStop();
                gs0.Offset = 0.0;
                gs1.Offset = 0.5;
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
                gstops.Add(gs0);
                gstops.Add(gs1);
                gstops.Add(gs2);

                return new LinearGradientBrush(gstops, 0.0);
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
