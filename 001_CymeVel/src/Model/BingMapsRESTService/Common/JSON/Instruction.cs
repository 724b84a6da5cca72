using System.Runtime.Serialization;

namespace CymeVel.Model.BingMapsRESTService.Common.JSON
{
    /// <summary>
    /// ManeuverType is a plain string, so maneuver values not listed elsewhere still deserialize
    /// without error.
    /// </summary>
    [DataContract]
    public class Instruction
    {
        /// <summary>
        /// See <see cref="ManeuverType"/> for more informtion.
        /// </summary>
        [DataMember(Name = "maneuverType", EmitDefaultValue = false)]
        public string ManeuverType { get; set; }

        /// <summary>
        /// Text of instruction.
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }
    }
}
