namespace SVModel
{
    /// <summary>
    /// A trip completion reported to the broker; callers pass it through.
    /// </summary>
    public class LogisticareCompletedTrip
    {
    }
}
