/*
 * Data contract for an action taken on a trip. The trip is identified by TripGUID and ServiceId,
 * and the contract holds the kind of action, the location, the time as a string, and the run.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TripAction", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class TripAction
    {

        /// <summary>
        /// Has no DataMember attribute, so it is not serialized and arrives as null on a
        /// deserialized object.
        /// </summary>
        public string Signature { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TripGUID{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActionType Type{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId{get; set;}
        
        /// <summary>
        /// Serialized under this exact spelling, Latititude, so both ends have to use it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latititude{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeString{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId {get; set;}
        
        /// <summary>
        /// Values run from 0 to 10 in declaration order; the first four match
        /// SchEventAction.ActionType in both name and number.
        /// </summary>
        public enum ActionType
        {
            Arrive,
            Perform,
            CancelAtDoor,
            CancelNoShow,
            AutoPerform,
            PullIn,
            PullOut,
            StartBreak,
            EndBreak,
            BeginShift,
            FinishShift
        }
    }
}
