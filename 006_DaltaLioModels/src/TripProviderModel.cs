/*
 * Describes a trip provider, its type and its API keys.
 */
using System.Collections.Generic;
using DaltaLio.Models.Enums;

namespace DaltaLio.Models
{
    public class TripProviderModel
    {      
        public int Id { get; set; }
        public string ProviderName { get; set; } = "";
        public ProviderType ProviderType { get; set; }       
        /// <summary>
        /// Starts as an empty list but is typed IEnumerable, so callers read keys through it and
        /// replace the whole sequence to change them.
        /// </summary>
        public IEnumerable<string> ApiKeys { get; set; } = new List<string>();
    }
}
