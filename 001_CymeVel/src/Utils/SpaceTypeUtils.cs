/*
 * Maps a free-text space type from an imported trip to a configured space type code. The
 * constructor indexes the application's active space types twice: once by code, and once by each
 * comma-separated piece of their descriptions, trimmed and upper-cased, keeping the first type for
 * any duplicate key. DetermineSpaceTypeFromImport tries an exact code match, then a match on the
 * whole text as a description, then each space- or comma-separated word of the text. If nothing
 * matches, non-Logisticare imports fall back to "AMB".
 */
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CymeVel.Utils
{
    public class SpaceTypeUtils
    {
        Dictionary<string, NSpaceType> localDictionarySpaceType = new Dictionary<string, NSpaceType>();
        Dictionary<string, NSpaceType> localDictioalSpaceTypeDescription = new Dictionary<string, NSpaceType>();
        Dictionary<string, string> dictSapceType = new Dictionary<string, string>();

        public SpaceTypeUtils()
        {
            // Reads the list held by App, so that list must be loaded before this object is built.
            // Inactive types are left out of both lookups.
            var SpaceTypeList = ((App)Application.Current).SpaceTypes.Where(x => !x.Inactive).ToList();
            foreach (var item in SpaceTypeList)
            {
                if (!localDictionarySpaceType.ContainsKey(item.SpaceType))
                {
                    localDictionarySpaceType.Add(item.SpaceType, item);
                }
                if (!string.IsNullOrEmpty(item.Description))
                {
                    foreach (var desc in item.Description.Split(','))
                    {
                        if (!string.IsNullOrEmpty(desc.Trim()))
                        {
                            // For example, the description "Wheelchair, WC" adds the keys
                            // WHEELCHAIR and WC, both pointing to the same space type.
                            if (!localDictioalSpaceTypeDescription.ContainsKey(desc.Trim().ToUpper()))
                            {
                                localDictioalSpaceTypeDescription.Add(desc.Trim().ToUpper(), item);
                            }
                        }
                    }
                }
            }
        }

        public string DetermineSpaceTypeFromImport(LogisticareImportTrip importTrip, bool isLogisticare)
        {
            NSpaceType spaceType;
            NSpaceType spaceTypeMatch;
            String spaceTypeCache;
            string spaceTypeParam = string.Empty;

            //if space type matches
            localDictionarySpaceType.TryGetValue(importTrip.SpaceType.Trim().ToUpper(), out spaceType);
            localDictioalSpaceTypeDescription.TryGetValue(importTrip.SpaceType.Trim().ToUpper(), out spaceTypeMatch);
            dictSapceType.TryGetValue(importTrip.SpaceType, out spaceTypeCache);

            if (spaceType != null)
            {
                spaceTypeParam = spaceType.SpaceType.ToString();
            }
            else if (spaceTypeMatch != null)//else space type search
            {
                spaceTypeParam = spaceTypeMatch.SpaceType.ToString();
            }
            else //else if space type search with break up
            {
                // For example, "WC VAN" with no whole match tries WC and then VAN, and the first
                // word found wins. Empty pieces from adjacent separators find nothing.
                var spaceTypeMatchList = importTrip.SpaceType.Split(new char[] { ' ', ',' });
                NSpaceType spaceTypeMatchEach = null;

                foreach (var item in spaceTypeMatchList)
                {
                    localDictioalSpaceTypeDescription.TryGetValue(item.Trim().ToUpper(), out spaceTypeMatchEach);
                    if (spaceTypeMatchEach != null)
                    {
                        spaceTypeParam = spaceTypeMatchEach.SpaceType.ToString();
                        break;
                    }
                }
            }

            // Logisticare imports get an empty string when nothing matched.
            if (string.IsNullOrEmpty(spaceTypeParam) && !isLogisticare)
            {
                spaceTypeParam = "AMB";
            }

            if (string.IsNullOrEmpty(spaceTypeCache) && !string.IsNullOrEmpty(spaceTypeParam))
            {
                dictSapceType[importTrip.SpaceType] = importTrip.SpaceType;
            }

            return spaceTypeParam;
        }
    }
}
