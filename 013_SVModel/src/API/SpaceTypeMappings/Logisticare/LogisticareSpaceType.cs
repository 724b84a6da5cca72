/*
 * Lists space types with display descriptions for EnumUtility lookups. Only A, W and S carry
 * IncludeInSpaceTypeCalculation, so ToList reports true for those three and false for the rest.
 */
using System.ComponentModel;
using SVModel.API.SpaceTypeMappings.Attributes;
namespace SVModel.API.SpaceTypeMappings.Logisticare
{
    /// <summary>
    /// Members have no explicit numbers, so values follow declaration order (A is 0, WPEC is 11),
    /// and inserting a member shifts every later value.
    /// </summary>
    public enum LogisticareSpaceType
    {
 
        [Description("Ambulatory (A)")]
        [IncludeInSpaceTypeCalculation]
        A,

        [Description("Wheelchair (W)")]
        [IncludeInSpaceTypeCalculation]
        W,

        [Description("Stretcher (S)")]
        [IncludeInSpaceTypeCalculation]
        S,

        [Description("Bariatric Stretcher (BS)")]
        BS,

        [Description("Special Rate Wheelchair (SRW)")]
        SRW,

        [Description("Bariatric Wheelchair (BW)")]
        BW,

        [Description("Ambulatory Door to Door (ADD)")]
        ADD,

        [Description("Advanced Life Support (ALS)")]
        ALS,

        [Description("Basic Life Support (BLS)")]
        BLS,

        [Description("Medivan (MEDV)")]
        MEDV,
        [Description("APEC")]
        APEC,
        [Description("WPEC")]
        WPEC

    }
}
