/*
 * XmlSerializer shapes for the TPResponse envelope returned for a trip correction. The root
 * carries a call-level status and message plus a mode attribute, and it nests
 * newCorrectionRequest. That element holds its own status and message, a version attribute and the
 * results with the correction id. Status is reported at two levels, the call and the nested
 * request, and each is read on its own.
 */
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// Trip correct response object
    /// </summary>
    [XmlRoot(ElementName = "TPResponse")]
    public class TPTripCorrectionResponse
    {
  
        [XmlElement(ElementName = "callStatus")]
        public int CallStatus { get; set; }

        [XmlElement(ElementName = "callMessage")]
        public string CallMessage { get; set; }

  
        [XmlElement(ElementName = "newCorrectionRequest")]
        public NewCorrectionRequest NewCorrectionRequest { get; set; }

        [XmlAttribute(AttributeName = "mode")]
        public string Mode { get; set; }
    }

    /// <summary>
    /// TP response of trip corection.
    /// </summary>
    [XmlRoot(ElementName = "newCorrectionRequest")]
    public class NewCorrectionRequest
    {

        /// <summary>
        /// Unlike CallStatus, this status is kept as a string, so no numeric parse happens when it
        /// is read.
        /// </summary>
        [XmlElement(ElementName = "responseStatus")]
        public string ResponseStatus { get; set; }

 
        [XmlElement(ElementName = "responseMessage")]
        public string ResponseMessage { get; set; }

 
        [XmlElement(ElementName = "newCorrectionRequestResults")]
        public NewCorrectionRequestResults NewCorrectionRequestResults { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public int Version { get; set; }
    }

    [XmlRoot(ElementName = "newCorrectionRequestResults")]
    public class NewCorrectionRequestResults
    {

        [XmlElement(ElementName = "correctionId")]
        public int CorrectionId { get; set; }

   
        [XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }
}
