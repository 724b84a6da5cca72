/*
 * Keeps a process-wide static cache of FundingSourceBillingItem objects keyed by id. Callers
 * record items, test whether an id was seen, and empty the cache with Clear.
 */
using SVModel;
using System.Collections.Generic;

namespace CymeVel.Tools
{
    public static class FundingSourceBillingItemHolder
    {
        private static Dictionary<int, FundingSourceBillingItem> _dictFSBI = new Dictionary<int, FundingSourceBillingItem>();

        public static void Clear()
        {
            _dictFSBI.Clear();
        }

        public static void AddFundingSoruceBillingItem(FundingSourceBillingItem fsbi)
        {
            // Duplicate ids are skipped, so the first item stored for an id is kept.
            if (!_dictFSBI.ContainsKey(fsbi.FundingSourceBillingItemId))
            {
                _dictFSBI.Add(fsbi.FundingSourceBillingItemId, fsbi);
            }

        }
        public static bool ContainstFundingSourceBillingItem(int fundingSourceBillingItemId)
        {
            return _dictFSBI.ContainsKey(fundingSourceBillingItemId);
        }
    }
}
