namespace SVModel
{
    /// <summary>
    /// A notification log entry; callers only bind it to grids.
    /// </summary>
    public class TSNotificationLog
    {
    }
}
