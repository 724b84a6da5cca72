namespace SVModel
{
    /// <summary>
    /// An employee's time-keeping summary; callers pass it through.
    /// </summary>
    public class EmployeeEventEmployeeSummary
    {
    }
}
