/*
 * Data contract for one position report. It holds device and run numbers, latitude, longitude and
 * altitude, course and speed, horizontal and vertical accuracy, the last trigger id, and a time
 * given both as a DateTime and as a string. Every property is a DataMember, so each one travels
 * under its property name, and any number left unset goes out as 0.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="GPSPing", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class GPSPing
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MDCID {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Altitude {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Course {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Speed {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTime {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LastTriggerId {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double HorizontalAccuracy {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double VerticalAccuracy {get; set;}
        
        /// <summary>
        /// Separate from DateTime above and not derived from it here, so a sender may fill either
        /// one or both.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeString{get; set;}
    }
}
