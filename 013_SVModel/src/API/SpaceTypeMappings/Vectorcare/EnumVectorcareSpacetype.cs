/*
 * Gives each space type a Description string that EnumUtility matches exactly, so
 * GetEnumFromDescription resolves text such as "Ambulatory Van" to AmbulatoryVan.
 */
using System.ComponentModel;
using System.Linq;

namespace SVModel.API.SpaceTypeMappings.Vectorcare
{
    /// <summary>
    /// Space Types from Vectorcare or also called MDTracks
    /// </summary>
    public enum EnumVectorcareSpacetype
    {

        [Description("ALS")]
        ALS,
        [Description("Ambulatory Van")]
        AmbulatoryVan,
        [Description("BLS")]
        BLS,
        [Description("CCT")]
        CCT,
        [Description("FW")]
        FW,
        [Description("Homevisit")]
        Homevisit,
        [Description("RW")]
        RW,
        [Description("SCT")]
        SCT,
       
        [Description("Secure Car")]
        SecureCar,
        [Description("Sedan")]
        Sedan,
        [Description("SV")]
        SV,
        /// <summary>
        /// WC and Wheelchair are separate members with distinct descriptions, so the description
        /// dictionary accepts both without a duplicate-key error.
        /// </summary>
        [Description("WC")]
        WC,
        [Description("Wheelchair")]
        Wheelchair
    }
}
