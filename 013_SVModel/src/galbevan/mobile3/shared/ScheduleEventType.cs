using System.Linq;

namespace galbevan.mobile3.shared
{
    /// <summary>
    /// The order differs from EmployeeEventType, so never convert between the two by integer cast.
    /// For example, PickUp is 1 here but 2 there.
    /// </summary>
    public enum ScheduleEventType
    {
        PullOut,                // Emulation : Pull out from garage
        PickUp,                 // Emulation  :Pickup trip
        DropOff,                // Emulation : Dropoff trip
        PullIn,                 // Emulation : Pull into garage
        StartBreak,             // Emulation : Start break - reserved for break tracking
        EndBreak,               // Emulation : End break - reserved for break tracking
        BeginShift,             // Emulation : Begin shift - reserved for shift tracking (?)
        FinishShift,            // Emulation : Eng shift - reserved for shift tracking (?)

    }
}
