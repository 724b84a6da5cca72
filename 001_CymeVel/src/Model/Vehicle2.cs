using SVModel;

namespace CymeVel.Model
{
    /// <summary>
    /// A vehicle row of the Data tab's vehicle grids: the vehicle with its MAS vehicle id, which
    /// is stored apart from the vehicle as a broker setting.
    /// </summary>
    public class Vehicle2 : Vehicle
    {
        private string _MASVehicleId;
        public string MASVehicleId { get { return _MASVehicleId; } set { _MASVehicleId = value; OnPropertyChanged("MASVehicleId"); } }
    }
}
