/*
 * Plain data record linking a ScheduleViewerClientId to a brokerage name, an API key and a funding
 * source id.
 */
namespace SVModel
{
    public class APIBrokerageClientMap
    {
        public int APIBrokerageClientMapId { get; set; }
        public int ScheduleViewerClientId { get; set; }
        public string Brokerage { get; set; }
        public string APIKey { get; set; }
        public int FundingSourceId { get; set; }
    }
}
