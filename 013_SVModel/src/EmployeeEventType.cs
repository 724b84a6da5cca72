/*
 * Numbers employee events 0 to 7; ScheduleEventType uses the same names in another order.
 */
namespace SVModel
{
    public enum EmployeeEventType
    {
        BeginShift,
        PullOut,
        PickUp,
        DropOff,
        StartBreak,
        EndBreak,
        PullIn,
        FinishShift
    }

}
