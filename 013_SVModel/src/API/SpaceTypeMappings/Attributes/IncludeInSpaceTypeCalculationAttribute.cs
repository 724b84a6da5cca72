using System;

namespace SVModel.API.SpaceTypeMappings.Attributes
{
    /// <summary>
    /// This attribute is to mark a given configured space type will be used for slot calculation.
    /// Eg: Space Types like APEC and WPEC need not be used for calculation, 
    /// as they would be used when we support CCT Trips.
    /// These trip types requires specific space type logic calculation.
    /// 
    /// For these types of trips we can configure space type and also 
    /// specify the configured space type should not be used for general slot calculation
    /// </summary>
    class IncludeInSpaceTypeCalculationAttribute : Attribute
    {
        /// <summary>
        /// Default True, means the given Space Type will be used across all the trips
        /// </summary>
        public bool CalculateRemainingSpaceTypes { get; set; }

        /// <summary>
        /// When the attribute is applied with no arguments, CalculateRemainingSpaceTypes is true. A
        /// member without the attribute reads as false in EnumUtility.ToList, so leaving the
        /// attribute off is how a type is excluded.
        /// </summary>
        public IncludeInSpaceTypeCalculationAttribute()
        {
            CalculateRemainingSpaceTypes = true;
        }

    }
}
