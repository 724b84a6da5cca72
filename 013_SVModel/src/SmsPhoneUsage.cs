namespace SVModel
{
    /// <summary>
    /// How many riders one phone number has messaged.
    /// </summary>
    public class SmsPhoneUsage
    {
        public string PhoneNumber { get; set; }
        public int TotalCustomersCount { get; set; }
    }
}
