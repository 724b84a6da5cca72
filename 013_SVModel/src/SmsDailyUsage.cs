namespace SVModel
{
    /// <summary>
    /// Messages sent from one phone number on one day.
    /// </summary>
    public class SmsDailyUsage
    {
        public string PhoneNumber { get; set; }
        public int SmsCount { get; set; }
    }
}
