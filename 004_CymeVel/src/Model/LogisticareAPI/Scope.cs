/*
 * Nested enum of scope names; ToString on a member gives the name exactly as written.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class LogisticareAPIScope
    {
        public enum Scope
        {
            atms,
            trip_r,
            trip_u,
            trip_cancel,
            trip_reroute,
            vehicle_r,
            driver_w,
            driver_r
        };
    }
}
