/*
 * Binds a turn-back reason record from JSON: an integer id and name, a creation time, and an edit
 * time that stays null when absent.
 */
using Newtonsoft.Json;
using System;

namespace SVModel.API.MTM
{
    public class MTMTurnBackReason
    {
        [JsonProperty(PropertyName = "createdOn")]
        public DateTime CreatedOn { get; set; }
        [JsonProperty(PropertyName = "editedOn")]
        public DateTime? EditedOn { get; set; }
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
