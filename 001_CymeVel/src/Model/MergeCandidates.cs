namespace CymeVel.Model
{
    /// <summary>A vehicle as a broker sends it, to be matched with one of ours (VehicleMergeWindow).</summary>
    public class BrokerageVehicle
    {
        public string Year { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string LicensePlate { get; set; }
    }

    /// <summary>One of our vehicles, or the new vehicle described in VehicleMergeWindow.</summary>
    public class GalbevanVehicle
    {
        /// <summary>0 for the new vehicle described in the window.</summary>
        public int VehicleId { get; set; }
        public string Name { get; set; }
        public string MDCLogin { get; set; }
        public string LicensePlate { get; set; }
        public string CapacityType { get; set; }
        public string Color { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public int? Year { get; set; }
    }

    /// <summary>A driver as a broker sends it, to be matched with one of our employees (DriverMergeWindow).</summary>
    public class BrokerageDriver
    {
        public string DriverName { get; set; }
        public string License { get; set; }
        public string Email { get; set; }
    }

    /// <summary>One of our employees, or the new employee described in DriverMergeWindow.</summary>
    public class GalbevanEmployee
    {
        /// <summary>0 for the new employee described in the window.</summary>
        public int EmployeeId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string License { get; set; }
        public bool IsServiceTech { get; set; }
    }
}
