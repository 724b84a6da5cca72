/*
 * Converts between a vehicle group id and its display name in both directions. It uses the
 * application's DictVehicleGroup to show a name, and its VehicleGroups list to turn an edited name
 * back into an id.
 */
using CymeVel.Model;
using SVModel;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace CymeVel.Converters
{
    public class VehicleGroupNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            var eVehicleGroupId = (Guid)value;
            // An unknown id gives an empty string, and a null value gives null.
            if (((App)Application.Current).DictVehicleGroup.ContainsKey(eVehicleGroupId))
                return ((App)Application.Current).DictVehicleGroup[eVehicleGroupId].Name;
            else
                return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var eVehicleGroupName = (string)value;
            if (!string.IsNullOrEmpty(eVehicleGroupName))
            {
                // Names must match exactly, including case. If two groups share a name, the first
                // one in VehicleGroups wins. An empty or unmatched name gives null.
                var eVehicleGroup = ((App)Application.Current).VehicleGroups.Where(x => x.Name.Equals(eVehicleGroupName)).FirstOrDefault();
                if (eVehicleGroup != null)
                    return eVehicleGroup.VehicleGroupId;
                else
                    return null;
            }
            else
                return null;
        }
    }
}
