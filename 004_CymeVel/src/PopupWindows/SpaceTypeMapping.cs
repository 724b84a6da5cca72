using System;


namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Pairs a broker space type code and its display text with the scheduling system's space type.
    /// </summary>
    public class SpaceTypeMapping
    {
        /// <summary>
        /// Brokertage Ride Space Type Enum
        /// </summary>
        public String BrokerageSpaceType { get; set; } = "";
        /// <summary>
        /// Defaults to empty rather than null, so unset values read as empty strings.
        /// </summary>
        public String BrokerageSpaceTypeDisplay { get; set; } = "";
        public String GalbevanSpaceType { get; set; } = "";
    }

}
