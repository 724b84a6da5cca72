/*
 * Data contract returned after login. It holds the list of SchEvent items, an error text, the
 * returned MDCID, the run number, and the auto-arrive and auto-perform switches with their
 * distance thresholds.
 */
namespace SVModelAbbr
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResponse", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class LoginResponse
    {

        /// <summary>
        /// List of SchEvent; it arrives as null if the sender left it unset, so an empty list and a
        /// missing list look different to the reader.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SchEvent> EventList{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetMDCID{get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunId {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowAutoArrive {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowAutoPerform {get; set;}

        /// <summary>
        /// A plain double with no unit conversion in this class; no range is enforced, so 0 or a
        /// negative value passes through unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AutoArriveDistanceMiles {get; set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AutoPerformDistanceMiles {get; set;}
    }
}
