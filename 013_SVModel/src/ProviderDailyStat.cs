namespace SVModel
{
    /// <summary>
    /// A provider's daily figures; callers pass them through.
    /// </summary>
    public class ProviderDailyStat
    {
    }
}
