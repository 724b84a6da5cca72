/*
 * Data contract pairing one SchEvent, FirstEvent, with a garage position given as latitude and
 * longitude.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Tomorrow", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class Tomorrow
    {
        
        /// <summary>
        /// A full SchEvent nested inside the serialized form; it may be null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SchEvent FirstEvent{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double GarageLat{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double GarageLon{get; set;}
    }
}
