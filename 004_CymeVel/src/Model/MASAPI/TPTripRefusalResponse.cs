/*
 * XmlSerializer shapes for the TPResponse envelope of a trip refusal. The call-level status,
 * message and mode wrap a refuseTrip element whose own status, message, new id and version
 * attribute describe the refusal result.
 */
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    [XmlRoot(ElementName = "TPResponse")]
    public class TPRefuseTripResponse
    {

        [XmlElement(ElementName = "callStatus")]
        public int CallStatus { get; set; }

        [XmlElement(ElementName = "callMessage")]
        public string CallMessage { get; set; }

        [XmlElement(ElementName = "refuseTrip")]
        public RefuseTripResponse RefuseTrip { get; set; }

        [XmlAttribute(AttributeName = "mode")]
        public string Mode { get; set; }
    }

    [XmlRoot(ElementName = "refuseTrip")]
    public class RefuseTripResponse
    {

        /// <summary>
        /// Parsed as an int, so a non-numeric responseStatus makes XmlSerializer fail the whole
        /// read.
        /// </summary>
        [XmlElement(ElementName = "responseStatus")]
        public int ResponseStatus { get; set; }

 
        [XmlElement(ElementName = "responseMessage")]
        public string ResponseMessage { get; set; }

  
        [XmlElement(ElementName = "newTpId")]
        public string NewTpId { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
    }
}
