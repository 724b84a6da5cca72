using System.Collections.Generic;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI
{
    /// <summary>
    /// A TP Start session request.
    /// All available parameters is stored in <see cref="attributes"/>.
    /// </summary>
    [XmlRoot("TPRequest")]
    public class TPStartSessionRequest
    {
        /// <summary>
        /// With no attribute, this is written as an element named authentication.
        /// </summary>
        public string authentication { get; set; }

        /// <summary>
        /// XmlElement on a list drops the wrapper. Each item becomes its own sibling startSession
        /// element, in list order.
        /// </summary>
        [XmlElement(ElementName = "startSession")]
        public List<TPRequestAttributes> attributes { get; set; }
    }


    /// <summary>
    /// A request parameter object.
    /// <example> <code>
    /// var requestAttribuets = new TPRequestAttributes
    /// {
    ///     name = "searchDate",
    ///     value = "02/05/231"
    /// };
    /// </code> </example>
    /// </summary>
    public class TPRequestAttributes
    {
        /// <summary>
        /// The parameter name
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// The value of the parameters.
        /// </summary>
        public string value { get; set; }
    }
}
