/*
 * Holds extra trip attributes as plain settable properties; the nullable codes can stay unset,
 * while ProviderCode is a plain int and reads as 0 when never assigned.
 */
using System;

namespace CymeVel.Model.LogisticareAPI {
    public class AdditionalFields
    {
        public int? PrescheduleCode { get; set; }
        public int ProviderCode { get; set; }
        public String PriorAuthorization { get; set; }
        public string MemberNumber { get; set; }
        public int? PUStateCityCode { get; set; }
        public int? DOStateCityCode { get; set; }
        public String AssistanceType { get; set; }
        public String OrderingMedicalProviderName { get; set; }
        public String OrderingMedicalProviderNPI { get; set; }
        public String ProcedureCodes { get; set; }
    }
}
