/*
 * Shapes a TPRequest XML document: an authentication element followed by one startSession element
 * per name and value pair.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    [XmlRoot("TPRequest")]
    public class TPStartSessionRequest
    {
        /// <summary>
        /// Without an XmlElement attribute, this is written under its property name,
        /// authentication.
        /// </summary>
        public string authentication { get; set; }
        /// <summary>
        /// startSession
        /// </summary>
        [XmlElement("startSession")]
        public List<TPRequestAttributes> attributes { get; set; }
    }

    public class TPRequestAttributes
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
