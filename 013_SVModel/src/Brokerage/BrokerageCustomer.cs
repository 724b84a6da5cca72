/*
 * Customer tagged with the name and SVClient id of its provider.
 */
namespace SVModel.Brokerage
{
    public class BrokerageCustomer : Customer
    {
        public string ProviderName { get; set; }
        public int ProviderSVClientId { get; set; }
    }
}
