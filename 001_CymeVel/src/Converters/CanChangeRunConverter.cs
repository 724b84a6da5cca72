/*
 * Turns a bound trip into a Visibility: Visible only while the trip's date is today or later and
 * neither its pickup nor its dropoff event is performed or canceled, otherwise Hidden. A null trip
 * yields null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;

namespace CymeVel.Converters
{
    class CanChangeRunConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the binding supplies anything other than a trip.
            Model.SchTrip trip = (Model.SchTrip)value;

            if (trip == null)
            {
                return null; //return null to bind as usual.
            }

            Model.SchEvent pickup = trip.PickupEvent;
            Model.SchEvent dropoff = trip.DropoffEvent;

            DateTime? filterDate = pickup.ReqTime;

            DateTime serviceDate = trip.ServiceDate;
            bool withinToday=true;

            
            // The pickup's requested time decides the date when it is set and not MinValue;
            // otherwise the trip's service date does.
            if (filterDate != null && filterDate.Value != DateTime.MinValue)
            {

                // Only dates are compared, so a requested time of yesterday 23:59 gives Hidden,
                // while any time today or on a later day keeps the trip eligible.
                if (DateTime.Now.Date > filterDate.Value.Date)
                {
                    withinToday = false;
                }else
                {
                    withinToday = true;
                }
                
            }
            else
            {

                if (DateTime.Now.Date > serviceDate.Date)
                {
                    withinToday = false;
                }
                else
                {
                    withinToday = true;
                }
            }

            if (pickup.EventPerformStatus == Model.SchEvent.PerformStatus.Performed ||
                pickup.IsCanceled ||
                !withinToday)
            {
                return Visibility.Hidden;
            }


            if (dropoff.EventPerformStatus == Model.SchEvent.PerformStatus.Performed ||
                dropoff.IsCanceled ||
                !withinToday)
            {
                return Visibility.Hidden;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Works one way only; the value comes back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
