using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>
    /// HintType is kept as a plain string, so values outside Service.HintType still deserialize.
    /// </summary>
    [DataContract]
    public class Hint
    {
        /// <summary>
        /// See <see cref="Service.HintType"/> for possible values.
        /// </summary>
        [DataMember(Name = "hintType", EmitDefaultValue = false)]
        public string HintType { get; set; }

        /// <summary>
        /// Text of hint.
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }
    }
}
