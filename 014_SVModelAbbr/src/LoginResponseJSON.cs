/*
 * Login reply shaped like LoginResponse1, except that EventList holds SchEvent1 items. In those
 * items the times and the event type are strings rather than DateTime and enum values, so date
 * formatting is settled by whoever fills them.
 */
namespace SVModelAbbr
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResponseJSON", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class LoginResponseJSON
    {
        
        /// <summary>
        /// Uses SchEvent1, so turning SchTime, EstTime and ArriveDateTime back into dates is left
        /// to whoever reads this object.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SchEvent1> EventList {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetMDCID {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowAutoArrive {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowAutoPerform {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AutoArriveDistanceMiles {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AutoPerformDistanceMiles {get; set;}
        
        /// <summary>
        /// Serialized, as in LoginResponse1, so both reply types carry the client number.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SVClientId {get; set;}
        
        /// <summary>
        /// As in LoginResponse1, this member has no DataMember attribute and is skipped when the
        /// object is serialized.
        /// </summary>
        public int DriverEmployeeId {get; set;}
    }
}
