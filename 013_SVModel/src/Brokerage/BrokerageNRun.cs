/*
 * NRun tagged with the name and SVClient id of its provider.
 */
namespace SVModel.Brokerage
{
    public class BrokerageNRun : NRun
    {
        public string ProviderName { get; set; }
        public int ProviderSVClientId { get; set; }
    }
}
