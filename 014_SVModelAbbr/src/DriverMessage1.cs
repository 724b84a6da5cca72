/*
 * Data contract for a message tied to a user name, with optional MessageId and ServiceId, free
 * text, a run number and a timestamp held twice, as a DateTime and as a string.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DriverMessage1", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class DriverMessage1
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName{get; set;}
        
        /// <summary>
        /// Nullable, so a message may carry no MessageId; an unset value is serialized as null
        /// rather than 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? MessageId{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ServiceId {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MessageText {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime MessageDateTime {get; set;}
        
        /// <summary>
        /// Set on its own, apart from MessageDateTime; nothing in this class keeps the two in
        /// agreement.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MessageDateTimeString{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId {get; set;}
    }
}
