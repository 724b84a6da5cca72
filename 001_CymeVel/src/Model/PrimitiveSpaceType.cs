/*
 * Describes a space type as a short code and a description, and also supplies the fixed catalog of
 * ten types from GetPrimitiveSpaceTypes. Two instance properties cache that catalog lazily: one
 * holds the objects, the other only the codes, in catalog order. Each call to
 * GetPrimitiveSpaceTypes builds new objects, so separate instances keep separate caches.
 */
using System.Collections.Generic;

namespace CymeVel.Model
{
    class PrimitiveSpaceType
    {
        public string SpaceType { get; set; }
        public string Description { get; set; }

        List<string> _primativeSpaceTypeStringList = new List<string>();
        public List<string> PrimativeSpaceTypeStringList
        {
            get
            {
                // The list is refilled whenever it is empty, so a caller that clears the returned
                // list triggers a rebuild. For example, index 0 then holds "AMB" and index 9 holds
                // "SOLO".
                if (_primativeSpaceTypeStringList.Count == 0)
                {
                    List<PrimitiveSpaceType> types = GetPrimitiveSpaceTypes();
                    foreach (var type in types)
                    {
                        _primativeSpaceTypeStringList.Add(type.SpaceType);
                    }
                }
                return _primativeSpaceTypeStringList;
            }
        }

        List<PrimitiveSpaceType> _allPrimitiveSpaceTypes = new List<PrimitiveSpaceType>();
        public List<PrimitiveSpaceType> AllPrimitiveSpaceTypes
        {
            get
            {
                if (_allPrimitiveSpaceTypes.Count == 0)
                {
                    // Replaces the field instead of filling it, so the returned reference changes
                    // only on the first load or after a caller empties the list.
                    _allPrimitiveSpaceTypes = GetPrimitiveSpaceTypes();
                }
                return _allPrimitiveSpaceTypes;
            }
        }

        public static List<PrimitiveSpaceType> GetPrimitiveSpaceTypes()
        {
            return new List<PrimitiveSpaceType>()
                {
                    new PrimitiveSpaceType{SpaceType = "AMB", Description = "Ambulatory"},
                    new PrimitiveSpaceType{SpaceType = "WCH", Description = "Wheelchair"},
                    new PrimitiveSpaceType{SpaceType = "STR", Description = "Stretcher"},
                    new PrimitiveSpaceType{SpaceType = "BSTR", Description = "Bariatric Stretcher"},
                    new PrimitiveSpaceType{SpaceType = "BWCH", Description = "Bariatric Wheelchair"},
                    new PrimitiveSpaceType{SpaceType = "SCO", Description = "Scooter"},
                    new PrimitiveSpaceType{SpaceType = "AMBWLK", Description = "Ambulatory with walker"},
                    new PrimitiveSpaceType{SpaceType = "CARST", Description = "Car Seat"},
                    new PrimitiveSpaceType{SpaceType = "MINOR", Description = "Minor"},
                    new PrimitiveSpaceType{SpaceType = "SOLO", Description = "Solo Passenger"}
                };
        }
    }
}
