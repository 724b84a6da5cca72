/*
 * Adds counts of the pickups and dropoffs at that place to NAddressLocation.
 */
using SchAlgoLib.Model;

namespace SVModel {
    public class NAddressLocationWithCount : NAddressLocation {
        public int NumPickupAt { get; set; }
        public int NumDropoffAt { get; set; }
    }
}
