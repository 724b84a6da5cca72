/*
 * Holds one scheduled stop or event for display, with address, contact, timing, billing and
 * requirement flags, exchanged through the data contract serializer. Times are carried as
 * preformatted strings rather than DateTime values. Only members marked DataMember are serialized,
 * so the properties in the last region stay local to each side.
 */
using System;
using System.Runtime.Serialization;

namespace SVModelAbbr
{
    [DataContract(Namespace = "http://scheduleviewer.galbevan.wm7")]
    public class XSchEvent
    {
        #region Members

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string SpaceType { get; set; }

        [DataMember]
        public string EventName { get; set; }

        /// <summary>
        /// Non-nullable, so an event always carries a number here, unlike the optional ServiceId on
        /// WM7Message.
        /// </summary>
        [DataMember]
        public Int32 ServiceId { get; set; }

        /// <summary>
        /// Non-nullable, unlike WM7Message.TripGUID, so an unset value arrives as Guid.Empty rather
        /// than null.
        /// </summary>
        [DataMember]
        public Guid TripGUID { get; set; }

        [DataMember]
        public Double Latitude { get; set; }

        [DataMember]
        public Double Longitude { get; set; }

        /// <summary>
        /// Plain strings: whatever format the sender wrote is shown as is and is never parsed here.
        /// </summary>
        [DataMember]
        public string SchTime { get; set; }

        [DataMember]
        public string EstTime { get; set; }

        [DataMember]
        public string EventType { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string ArriveDateTime { get; set; }

        [DataMember]
        public string AuthNo { get; set; }

        [DataMember]
        public string Charges { get; set; }

        [DataMember]
        public string FundingSource { get; set; }

        [DataMember]
        public string AdditionalPassengers { get; set; }

        [DataMember]
        public Boolean RequiresOxegen { get; set; }

        [DataMember]
        public string OxygenQty { get; set; }

        [DataMember]
        public Boolean RequiresSignature { get; set; }

        [DataMember]
        public Boolean SignatureCaptured { get; set; }

        [DataMember]
        public Boolean RequiresOdometer { get; set; }

        [DataMember]
        public string Odometer { get; set; }

        [DataMember]
        public string GPSArriveDateTime { get; set; }

        [DataMember]
        public Boolean RequiresDriverSignature { get; set; }

        [DataMember]
        public string LocationName { get; set; }

        [DataMember]
        public string Miles { get; set; }

        [DataMember]
        public string PassengerAgreement { get; set; }

        #region NOT MAPPED

        /// <summary>
        /// None of the properties below carry DataMember, so the serializer skips them and they
        /// arrive empty on the receiving side.
        /// </summary>
        public string Other { get; set; }

        public string Other1 { get; set; }

        public string OtherMulti { get; set; }

        public string MobilePhone { get; set; }

        public string PickUpPhone { get; set; }

        public string DropOffPhone { get; set; }

        public string HomePhone { get; set; }

        #endregion

        #endregion

    }
}
