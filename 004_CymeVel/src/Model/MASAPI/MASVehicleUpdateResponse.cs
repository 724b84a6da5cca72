/*
 * Wraps a vehicle location update reply, reusing every TPResponse field and adding an
 * UpdateVehicleLocation result.
 */
namespace CymeVel.Model.MASAPI {
    public class MASVehicleUpdateResponse{
        public MASVehicleUpdateTPResponse TPResponse { get; set; }
    }

    public class MASVehicleUpdateTPResponse : TPResponse {
        public UpdateVehicleLocation UpdateVehicleLocation { get; set; }
    }

}
