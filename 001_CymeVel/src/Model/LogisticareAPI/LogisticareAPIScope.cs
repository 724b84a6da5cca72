/*
 * Lists eight scope identifiers as an enum nested inside an otherwise empty class.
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
        }
    }
}
