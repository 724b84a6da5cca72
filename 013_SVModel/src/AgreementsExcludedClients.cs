/*
 * Join record marking one ScheduleViewerClientId as excluded from one agreement, by AgreementId.
 */
namespace SVModel
{
    public class AgreementsExcludedClients
    {
        public int AgreementsExcludedClientId { get; set; }
        public int AgreementId { get; set; }
        public int ScheduleViewerClientId { get; set; }
    }
}
