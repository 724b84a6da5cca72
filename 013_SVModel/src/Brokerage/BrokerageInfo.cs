/*
 * Lists the supported brokerage kinds and holds one brokerage's settings for a client: its kind,
 * provider id, client credentials and scope.
 */
using SVModel.KPI;
using SVModel.BriviRel;

namespace SVModel.Brokerage
{
    public enum BrokerageType { MTM, LogistiCare, InclineTechLogisticare, ModivCare, APOLLO, Kaiser, Comcare }

    public class BrokerageInfo
    {
        public BrokerageType Brokerage { get; set; }
        public string ProviderID { get; set; }
        public string ClientSecret { get; set; }
        public string ClientID { get; set; }
        public string Scope { get; set; }
        public int SVClientID { get; set; }
    }

}
