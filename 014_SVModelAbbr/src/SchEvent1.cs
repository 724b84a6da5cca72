/*
 * String-based form of a scheduled event. It has the same members as SchEvent, but SchTime,
 * EstTime, ArriveDateTime and EventType are strings, and RequiresOdometer and Odometer are added.
 * LoginResponseJSON carries a list of these, so whatever builds them has to format dates and the
 * event type as text, and whatever reads them has to parse them back.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEvent1", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class SchEvent1
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerName {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpaceType {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventName {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId {get; set;}
        
        /// <summary>
        /// Stays a typed Guid, unlike the time members, so it keeps its value exactly across the
        /// conversion from SchEvent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TripGUID {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude {get; set;}

        /// <summary>
        /// Text form of the scheduled time; with no typed date here, the format and its parsing are
        /// agreed outside this class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchTime { get; set; }

        /// <summary>
        /// Same treatment as SchTime; a missing estimate has no null DateTime to fall back on, only
        /// whatever text the sender chose.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EstTime { get; set; }

        /// <summary>
        /// Text rather than SchEvent.ActivityType, so a value such as Pickup travels as a plain
        /// string and is not checked against the enum here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone {get; set;}
        
        /// <summary>
        /// Arrival time as text; SchEvent holds the same value as a nullable DateTime.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArriveDateTime {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthNo {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceLevel {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FundingSource {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalPassengers {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresOxegen {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OxygenQty {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresSignature {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SignatureCaptured {get; set;}
        
        /// <summary>
        /// New compared with SchEvent, together with Odometer, which is text, so a reading is kept
        /// exactly as entered.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresOdometer {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Odometer {get; set;}
    }
}
