namespace SVModel
{
    /// <summary>
    /// One leg of a charged run, between two stops; callers only list them.
    /// </summary>
    public class RunChargeLeg
    {
    }
}
