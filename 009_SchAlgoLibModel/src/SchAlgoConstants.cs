/*
 * Bundles lookup tables for the scheduling code: space types by string key and as a list, speeds,
 * capacity types by string key, three violation sets and four int-keyed violation-set
 * dictionaries. With no constructor, every member is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace SchAlgoLib.Model
{
    [Serializable]
    public class SchAlgoConstants
    {

        public Dictionary<string, NSpaceType> SpaceTypeDict { get; set; }
        public NViolationSet VioSetForce { get; set; }
        public NViolationSet VioSetSingle { get; set; }
        public NViolationSet VioSetBatch { get; set; } 

        public List<NSpaceType> SpaceTypes { get; set; }
        public List<Speed> SpeedList { get; set; }
        public Dictionary<string, NCapcityType> CapacityTypeDictionary { get; set; }

        public Dictionary<int, NViolationSet> DictSingleInsertFundingSourceVioSet { get; set; }
        public Dictionary<int, NViolationSet> DictBatchFundingSourceVioSet { get; set; }
        public Dictionary<int, NViolationSet> DictForceFundingSourceVioSet { get; set; }
        public Dictionary<int, NViolationSet> DictUseFundingSourceVioSet { get; set; }
    }
}
