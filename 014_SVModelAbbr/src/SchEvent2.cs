/*
 * Widest scheduled-event contract: it has every member of SchEvent1 plus GPSArriveDateTime and
 * RequiresDriverSignature, all typed as strings or primitives. Seven more properties, Other,
 * Other1, OtherMulti and four phone fields, have no DataMember attribute, so
 * DataContractSerializer leaves them out. They exist only on the object in memory and read back as
 * null after deserialization.
 */
namespace SVModelAbbr
{
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEvent2", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class SchEvent2
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpaceType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServiceId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TripGUID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude { get; set; }

        /// <summary>
        /// Time held as text, as in SchEvent1, so the same formatting agreement applies.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EstTime { get; set; }

        /// <summary>
        /// Text, not an enum, so an unexpected value passes through without an error.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArriveDateTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthNo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceLevel { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FundingSource { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalPassengers { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresOxegen { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OxygenQty { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresSignature { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SignatureCaptured { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresOdometer { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Odometer { get; set; }

        /// <summary>
        /// A second arrival time as text, kept apart from ArriveDateTime; nothing here relates the
        /// two.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GPSArriveDateTime { get; set; }

        /// <summary>
        /// Separate from RequiresSignature, so the two flags can be set in any combination.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresDriverSignature { get; set; }

        /// <summary>
        /// Not serialized from here down, so setting these on the sender has no effect on the
        /// receiver's copy.
        /// </summary>
        public string Other { get; set; }

        public string Other1 { get; set; }

        public string OtherMulti { get; set; }

        /// <summary>
        /// Separate from the serialized Phone member; among the phone properties, only Phone goes
        /// through serialization.
        /// </summary>
        public string MobilePhone { get; set; }

        public string PickUpPhone { get; set; }

        public string DropOffPhone { get; set; }

        public string HomePhone { get; set; }
    }
}
