namespace SVModel
{
    /// <summary>
    /// A trip's scheduling history; callers pass it through.
    /// </summary>
    public class TripSchHistory
    {
    }
}
