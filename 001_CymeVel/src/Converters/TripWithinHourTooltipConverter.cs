/*
 * Builds tooltip text for a trip that says how far the client's current time is from the requested
 * pickup time. The text appears once the pickup has passed, or while the pickup lies within the
 * client's alert window; otherwise the tooltip is empty.
 */
using SVModel;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CymeVel.Converters
{
    class TripWithinHourTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = (CymeVel.Model.SchTrip)value;
            var offset = Tools.UtilTool.NowForClient() - item.PickupEvent.ReqTime.Value;
            // With a 30-minute window and pickup 20 minutes away, offset is -20, which passes and
            // reads "Approximately 20 minutes until scheduled pickup time".
            if (offset.TotalMinutes > 0 || (offset.TotalMinutes < App.Current.ClientInfo.TripSchLateAlertOffsetMinutes && offset.TotalMinutes > -App.Current.ClientInfo.TripSchLateAlertOffsetMinutes))
            {
                var offsetTimeStr = (System.Math.Abs(offset.Hours) > 0 ? System.Math.Abs(offset.Hours).ToString() + " hour " + System.Math.Abs(offset.Minutes).ToString() + " minutes " : System.Math.Abs(offset.Minutes).ToString() + " minutes ");
                return "Approximately " + offsetTimeStr + (offset.TotalMinutes < 0 ? "until" : "past") + " scheduled pickup time";
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
