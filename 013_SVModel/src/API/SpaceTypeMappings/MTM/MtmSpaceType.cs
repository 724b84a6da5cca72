/*
 * Names passenger types by position: Unknown0 is 0, Unknown1 is 1, and so on up to
 * BariatricWheelchair at 13. An integer passengerTypeId in trip JSON maps to a member in this way.
 */
using System.ComponentModel;

namespace SVModel.API.SpaceTypeMappings.MTM
{
    /// <summary>
    /// No member carries IncludeInSpaceTypeCalculation, so EnumUtility.ToList marks every one
    /// false.
    /// </summary>
    public enum MtmSpaceType
    {
        [Description("Unknown 0")]
        Unknown0,
        [Description("Unknown 1")]
        Unknown1,
        [Description("Ambulatory")]
        Ambulatory,
        [Description("Ambulance")]
        Ambulance,
        [Description("Stretcher")]
        Stretcher,
        [Description("Wheel Chair")]
        WheelChair,
        [Description("Cane")]
        Cane,
        [Description("Walker")]
        Walker,
        [Description("Geri Chair")]
        GeriChair,
        [Description("Wheelchair-Electric")]
        WheelchairElectric,
        [Description("Scooter")]
        Scooter,
        [Description("Crutches")]
        Crutches,
        [Description("Manual Wheelchair - cannot transfer")]
        ManualWheelchair,
        [Description("Bariatric Wheelchair")]
        BariatricWheelchair
    }
}
