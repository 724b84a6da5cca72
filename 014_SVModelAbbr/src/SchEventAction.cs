/*
 * Data contract for an action on a scheduled event, keyed by ServiceId, with the time as a string,
 * the kind of action, and the location where it happened.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEventAction", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class SchEventAction
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeString {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActionType Type {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude {get; set;}

        /// <summary>
        /// Shares its four names, and with them the values 0 to 3, with the first members of
        /// TripAction.ActionType, but it is a separate type, so moving between the two needs a cast
        /// or a lookup by name.
        /// </summary>
        public enum ActionType
        {
            Arrive,
            Perform,
            CancelAtDoor,
            CancelNoShow
        }
    }
}
