/*
 * Data contract for one scheduled stop on a run. It records where the stop is, who it is for, its
 * trip and service identifiers, and its scheduled, estimated and arrival times. It also holds trip
 * details such as phone, authorization number, service level, funding source, extra passengers,
 * oxygen and signature flags. It is the item type of EventList in LoginResponse and
 * LoginResponse1, and of FirstEvent in Tomorrow.
 */
namespace SVModelAbbr
{
    using System;
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEvent", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class SchEvent
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerName{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpaceType{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventName {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId {get; set;}
        
        /// <summary>
        /// Guid that identifies the trip; TripAction and Signature carry the same kind of TripGUID.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid TripGUID {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude { get; set; }

        /// <summary>
        /// Nullable, so an event may have no scheduled time; SchTime, EstTime and ArriveDateTime
        /// are each null or set independently.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTime> SchTime {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTime> EstTime {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActivityType EventType {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone {get; set;}
        
        /// <summary>
        /// Stays null until an arrival time is supplied; this class never fills it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTime> ArriveDateTime { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthNo {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceLevel {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FundingSource { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalPassengers {get; set;}

        /// <summary>
        /// Serialized under this exact spelling, which SchEvent1 and SchEvent2 share, so the member
        /// lines up across all three types.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresOxegen {get; set;}
        
        /// <summary>
        /// Text, not a number, so any quantity format passes through unchecked.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OxygenQty {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresSignature {get; set;}

        /// <summary>
        /// Kept next to RequiresSignature; nothing in this class links one to the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SignatureCaptured {get; set;}

        
        /// <summary>
        /// Values run from 0 to 3 in declaration order; inserting a member renumbers the later
        /// ones, which matters wherever the number rather than the name is stored.
        /// </summary>
        public enum ActivityType
        {
            PullOut,
            Pickup,
            Dropoff,
            PullIn
        }
    }
}
