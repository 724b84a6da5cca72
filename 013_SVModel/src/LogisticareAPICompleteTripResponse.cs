namespace SVModel
{
    /// <summary>
    /// The broker's answer to one submitted trip completion; callers only count them.
    /// </summary>
    public class LogisticareAPICompleteTripResponse
    {
    }
}
