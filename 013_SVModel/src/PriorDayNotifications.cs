namespace SVModel
{
    /// <summary>
    /// A notification sent the day before a trip.
    /// </summary>
    public class PriorDayNotifications
    {
        public int CustomerId { get; set; }
        public string NotificationType { get; set; }
    }
}
