/*
 * Links a client's funding source id and name to the brokerage account behind it.
 */
namespace SVModel.Brokerage
{
    public class FundingSourceData
    {
        public int SVClientId { get; set; }
        public BrokerageAccount Brokerage { get; set; }
        public int FundingSourceId { get; set; }
        public string FundingSourceName { get; set; }
    }
}
