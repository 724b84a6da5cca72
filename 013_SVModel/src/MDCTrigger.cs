/*
 * One queued item for a run, either a message or a schedule, with a flag and times showing whether
 * and when it was delegated.
 */
namespace SVModel {
    public class MDCTrigger {
        public int TriggerId { get; set; }

        public int RunId { get; set; }

        public int ObjectId { get; set; }

        public TriggerType Type { get; set; }

        public bool Delegated { get; set; }

        public System.DateTime CreDateTime { get; set; }
        public System.DateTime DelegatedDateTime { get; set; }


        public string MessageText { get; set; }

        public enum TriggerType { Message, Schedule }
    }
}
