/*
 * Reads attributes off enum members by reflection to turn enum values into display text and back.
 * The two lookup methods find the field named by the value and take its first attribute of the
 * wanted type. ToEnumDescriptionDictionary maps descriptions to members, and
 * GetEnumFromDescription rebuilds and searches that map on each call. ToList turns members into
 * EnumItem rows.
 */
using SVModel.API.SpaceTypeMappings.Attributes;
using SVModel.API.SpaceTypeMappings.Logisticare;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SVModel.API.SpaceTypeMappings
{
    public static class EnumUtility
    {
        /// <summary>
        /// The value must be a defined member: for an undefined number, ToString gives digits and
        /// GetField returns null. Example: LogisticareSpaceType.W gives "Wheelchair (W)", while
        /// SourceTypeMapping.MTM has no Description and gives "MTM".
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            // Look for DescriptionAttributes on the enum field
            var attributes =
                    value.GetType()
                         .GetField(value.ToString())
                         .GetCustomAttributes(typeof(DescriptionAttribute), false)
                         as DescriptionAttribute[];

            // If we found any, get the description from the first one.
            if (attributes != null && attributes.Any())
            {
                return attributes.First().Description;
            }

            // Fall back on the raw value of the enum, with no description
            return value.ToString();
        }

        /// <summary>
        /// Returns null when the member lacks the attribute, which ToList turns into a null
        /// description or a false flag.
        /// </summary>
        public static TAttribute GetEnumAttribute<TAttribute>(Enum value)
            where TAttribute : Attribute
        {
            // Look for attributes of the requested type on the enum field
            var attributes =
                    value.GetType()
                         .GetField(value.ToString())
                         .GetCustomAttributes(typeof(TAttribute), false)
                         as TAttribute[];

            // If we found any, return the first one.
            if (attributes != null && attributes.Any())
            {
                return attributes.First();
            }

            return null;
        }


        /// <summary>
        /// TEnum has no enum constraint; a non-enum type makes Enum.GetValues throw
        /// ArgumentException.
        /// </summary>
        public static IDictionary<string, TEnum> ToEnumDescriptionDictionary<TEnum>()
        {
            var dictionary = new Dictionary<string, TEnum>();
            foreach (TEnum enumElement in Enum.GetValues(typeof(TEnum)))
            {
                // Add throws ArgumentException if two members resolve to the same description, so
                // descriptions must be unique within the enum.
                dictionary.Add(GetEnumDescription(enumElement as Enum), enumElement);
            }
            return dictionary;
        }
        public static List<EnumItem> ToList<TEnum>()   
        {
            var list = new List<EnumItem>();
            foreach (TEnum enumElement in Enum.GetValues(typeof(TEnum)))
            {
                var description = GetEnumAttribute<DescriptionAttribute>(enumElement as Enum);
                // Example: LogisticareSpaceType.A carries the attribute and gives true; BS lacks
                // it and gives false.
                var includeSpaceTypeCalcAttr = GetEnumAttribute<IncludeInSpaceTypeCalculationAttribute>(enumElement as Enum);
                list.Add(new EnumItem() {Name = enumElement.ToString(), Description = description?.Description,
                    IncludeInSpaceTypeCalculation = includeSpaceTypeCalcAttr?.CalculateRemainingSpaceTypes??false
                });
            }
            return list;
        }

        public static TEnum GetEnumFromDescription<TEnum>(string description)
        {
            var dictionary = ToEnumDescriptionDictionary<TEnum>();
            // Matching is exact and case-sensitive: "Wheelchair (W)" finds W, but "W" throws
            // KeyNotFoundException.
            if (!dictionary.ContainsKey(description))
            {
                throw new KeyNotFoundException($"No Space Type Exists with the name/description [{description}]");
            }
            return dictionary[description];
        }
    }

    /// <summary>
    /// UI Model for Displaying all the configured Space Types
    /// </summary>
    public class EnumItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IncludeInSpaceTypeCalculation { get; set; }
    }
}
