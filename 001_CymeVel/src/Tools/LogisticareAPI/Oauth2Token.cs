namespace CymeVel.Tools.LogisticareAPI
{
    /// <summary>
    /// The broker's OAuth2 token reply; the property names are the JSON field names.
    /// </summary>
    public class Oauth2Token
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
    }
}
