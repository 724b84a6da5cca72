namespace SVModel
{
    /// <summary>
    /// A login record; callers only bind it to grids.
    /// </summary>
    public class LoginLog
    {
    }
}
