namespace SVModel
{
    /// <summary>
    /// A driver's schedule entry; callers pass it through without reading members.
    /// </summary>
    public class DriverSchedule
    {
    }
}
