/*
 * Holds one mapping from a brokerage name and API key to a ScheduleViewerClientId and
 * FundingSourceId; BrokerageModel keeps a set of these mappings.
 */
namespace DaltaLio.Models
{
    public class ApiBrokerageMappingModel
    {
        public int ScheduleViewerClientId { get; set; }
        public int FundingSourceId { get; set; }
        public string Brokerage { get; set; } = "";
        public string APIKey { get; set; } = "";
    }
}
