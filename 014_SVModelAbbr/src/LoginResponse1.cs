/*
 * Login reply with the same serialized members as LoginResponse plus SVClientId. DriverEmployeeId
 * has no DataMember attribute, so DataContractSerializer leaves it out, and it reads back as 0 on
 * a deserialized object.
 */
namespace SVModelAbbr
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResponse1", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class LoginResponse1
    {
        
        /// <summary>
        /// Same SchEvent item type as LoginResponse, so events built for one reply type fit the
        /// other without conversion.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SchEvent> EventList {get; set;}
        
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
        /// Serialized like the other members; a receiver whose contract lacks this member does not
        /// see it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SVClientId {get; set;}
        
        /// <summary>
        /// Not serialized, so a value set here stays only in the process that set it.
        /// </summary>
        public int DriverEmployeeId {get; set;}
    }
}
