/*
 * Data contract for a captured signature tied to a trip by TripGUID. It holds the strokes as a
 * string, the place and time of capture, the run, and optional billing miles.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Signature", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class Signature
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XAMLStrokes{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TripGUID{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude{get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude{get; set;}

        /// <summary>
        /// DateTime and DateTimeString are independent properties; nothing here derives one from
        /// the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTime{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateTimeString{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId{get; set;}

        /// <summary>
        /// Nullable, so a signature may carry no mileage; an unset value goes out as null, not 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> BillingMiles{get; set;}
    }
}
