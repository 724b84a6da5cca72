/*
 * Result shape with an error message string and a provider list, both null until assigned.
 */
using System.Collections.Generic;

namespace BriviRel.Model
{
    public class GetBriviRelProviderResult
    {
        public string ErrorMessage { get; set; }
        public List<BriviRelProviderInfo> BriviRelProviderList { get; set; }
    }
}
