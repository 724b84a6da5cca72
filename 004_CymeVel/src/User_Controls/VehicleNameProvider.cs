/*
 * Two classes each hold one shared static list of names and expose it through an instance property
 * that reads that same list.
 */
using System.Collections.ObjectModel;

namespace CymeVel.User_Controls
{
    public class VehicleNameProvider
    {
        public static ObservableCollection<string> VehicleNameList { get; set; }
        /// <summary>
        /// Returns the static list, so every instance sees one collection; it is null until
        /// VehicleNameList is assigned.
        /// </summary>
        public ObservableCollection<string> VehicleNameStringList => VehicleNameList;
    }

    public class EmployeeNameProvider
    {
        public static ObservableCollection<string> EmployeeNameList { get; set; }
        public ObservableCollection<string> EmployeeNameStringList => EmployeeNameList;

    }
}
