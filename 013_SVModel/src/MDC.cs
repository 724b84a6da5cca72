/*
 * Last message, time and position reported by one unit keyed by MDCID, with its record's creation
 * time.
 */
namespace SVModel {
    public class MDC {
        public int MDCID { get; set; }
        public string LastMessage { get; set; }
        public System.DateTime LastMessageDateTime { get; set; }
        public double LastLat { get; set; }
        public double LastLon { get; set; }

        public System.DateTime CreDateTime { get; set; }
    }
}
