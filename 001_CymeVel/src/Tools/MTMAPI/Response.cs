/*
 * Receives the token endpoint's JSON reply and binds its snake_case keys; expires_in is kept as a
 * string.
 */
using Newtonsoft.Json;

namespace CymeVel.Tools.MTMAPI
{
    internal class Response
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("expires_in")]
        public string Expires { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
