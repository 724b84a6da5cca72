/*
 * Holds one brokerage's API client credentials and scope, its EDI provider payer id, and a flag
 * that chooses the new API.
 */
namespace SVModel.Brokerage
{
    public class BrokerageAccount
    {
        public string Name { get; set; }
        public string ClientId { get; set; }
        public string ClientSecretKey { get; set; }
        public string Scope { get; set; }
        public string EdiProviderPayerId { get; set; }
        public bool IsUsingNewApi { get; set; }
    }
}
