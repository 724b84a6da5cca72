/*
 * Each provider instance exposes a static string list through an instance property, so every
 * instance returns the same shared collection. Until the static list is assigned, both properties
 * return null.
 */
using System.Collections.ObjectModel;
using SVModel;

namespace CymeVel.User_Controls
{
    public class VehicleNameProvider
    {

        public static ObservableCollection<string> VehicleNameList { get; set; }


        public ObservableCollection<string> VehicleNameStringList
        {
            get
            {
                return VehicleNameList;
            }
        }
    }

    public class EmployeeNameProvider
    {

        public static ObservableCollection<string> EmployeeNameList { get; set; }

        public ObservableCollection<string> EmployeeNameStringList
        {
            get
            {
                return EmployeeNameList;
            }
        }
    }
}
