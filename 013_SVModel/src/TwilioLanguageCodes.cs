namespace SVModel
{
    /// <summary>
    /// A language notifications can be sent in.
    /// </summary>
    public class TwilioLanguageCodes
    {
        public string Code { get; set; }
        public string Language { get; set; }
        public string LanguageSummary { get; set; }
    }
}
