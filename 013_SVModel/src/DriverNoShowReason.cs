namespace SVModel
{
    /// <summary>
    /// A reason a driver can give for a rider's no-show.
    /// </summary>
    public class DriverNoShowReason
    {
        public string Reason { get; set; }
    }
}
