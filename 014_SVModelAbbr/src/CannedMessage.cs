/*
 * Data contract pairing a numeric MessageId with its MessageText; both properties carry
 * DataMember, so both are written and read whenever the type is serialized.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CannedMessage", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class CannedMessage
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MessageId {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MessageText{get; set;}
    }
}
