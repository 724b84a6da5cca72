/*
 * Formats a trip as a one-line text summary: the run name or "(unscheduled)", then the requested
 * pickup time, then either the appointment time or a dropoff ETA. For trips on a run, each event
 * also shows its progress. Performed takes precedence over Arrived, and Arrived over ETA. All
 * times use the application's TimeFormatString, and a missing required time prints "(?)".
 * ConvertBack hands its input back unchanged.
 */
using CymeVel.Model;
using CymeVel.Tools;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CymeVel.Converters
{
    public class TripDetailConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var trip = (SchTrip)value;
            // A null value returns an empty string rather than null, so a bound text field shows
            // nothing.
            if (trip == null)
                return string.Empty;
            var timeFormat = ((App)Application.Current).TimeFormatString;
            var tripDetail = string.IsNullOrEmpty(trip.RunName) ? "(unscheduled)" : trip.RunName;
            // Appointment trips show the dropoff's no-later-than time as the appointment; other trip
            // types show a dropoff ETA instead.
            if (trip.TheTripType == SchAlgoLib.Model.RunEventEnum.TripType.Appointment)
            {
                // Unscheduled appointment trips have no run, so they show only the requested
                // pickup and appointment times, with no progress.
                if (string.IsNullOrEmpty(trip.RunName))
                {
                    tripDetail += ", Req Pickup:" + (trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToString(timeFormat) : "(?)");
                    tripDetail += ", Appt:" + (trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToString(timeFormat) : "(?)");
                }
                else
                {
                    tripDetail += ", Req Pickup:" + (trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToString(timeFormat) : "(?)");
                    // At most one of Performed, Arrived or ETA is added per event, and nothing if
                    // all three are null. With format HH:mm, a pickup requested at 08:00 and
                    // arrived at 08:05 reads "R5, Req Pickup:08:00 Arrived!:08:05".
                    if (trip.PickupEvent.PerformDateTime.HasValue)
                        tripDetail += " Performed!:" + trip.PickupEvent.PerformDateTime.Value.ToString(timeFormat);
                    else if (trip.PickupEvent.ArriveDateTime.HasValue)
                        tripDetail += " Arrived!:" + trip.PickupEvent.ArriveDateTime.Value.ToString(timeFormat);
                    else if (trip.PickupEvent.ETA.HasValue)
                        tripDetail += " ETA:" + trip.PickupEvent.ETA.Value.ToString(timeFormat);
                    tripDetail += ", Appt:" + (trip.DropoffEvent.NoLaterThan.HasValue ? trip.DropoffEvent.NoLaterThan.Value.ToString(timeFormat) : "(?)");
                    if (trip.DropoffEvent.PerformDateTime.HasValue)
                        tripDetail += " Performed!:" + trip.DropoffEvent.PerformDateTime.Value.ToString(timeFormat);
                    else if (trip.DropoffEvent.ArriveDateTime.HasValue)
                        tripDetail += " Arrived!:" + trip.DropoffEvent.ArriveDateTime.Value.ToString(timeFormat);
                    else if (trip.DropoffEvent.ETA.HasValue)
                        tripDetail += " ETA:" + trip.DropoffEvent.ETA.Value.ToString(timeFormat);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(trip.RunName))
                {
                    // The will-call label replaces the time only when ReqTime has a value. A
                    // will-call trip with no requested time still prints "(?)".
                    tripDetail += ", Req Pickup:" + (trip.PickupEvent.ReqTime.HasValue ? (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall ? "(will call)" : trip.PickupEvent.ReqTime.Value.ToString(timeFormat)) : "(?)");
                }
                else
                {
                    tripDetail += ", Req Pickup:" + (trip.PickupEvent.ReqTime.HasValue ? trip.PickupEvent.ReqTime.Value.ToString(timeFormat) : "(?)");
                    if (trip.PickupEvent.PerformDateTime.HasValue)
                        tripDetail += " Performed!:" + trip.PickupEvent.PerformDateTime.Value.ToString(timeFormat);
                    else if (trip.PickupEvent.ArriveDateTime.HasValue)
                        tripDetail += " Arrived!:" + trip.PickupEvent.ArriveDateTime.Value.ToString(timeFormat);
                    else if (trip.PickupEvent.ETA.HasValue)
                        tripDetail += " ETA:" + trip.PickupEvent.ETA.Value.ToString(timeFormat);
                    // Unlike the pickup, the dropoff ETA is added independently of its progress,
                    // so a performed dropoff can show both, e.g. ", Dropoff ETA:09:10
                    // Performed!:09:05".
                    if (trip.DropoffEvent.ETA.HasValue)
                        tripDetail += ", Dropoff ETA:" + trip.DropoffEvent.ETA.Value.ToString(timeFormat);
                    if (trip.DropoffEvent.PerformDateTime.HasValue)
                        tripDetail += " Performed!:" + trip.DropoffEvent.PerformDateTime.Value.ToString(timeFormat);
                    else if (trip.DropoffEvent.ArriveDateTime.HasValue)
                        tripDetail += " Arrived!:" + trip.DropoffEvent.ArriveDateTime.Value.ToString(timeFormat);

                }
            }
            // The pieces are always joined in a fixed order, with pickup details before dropoff
            // details.
            return tripDetail;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
