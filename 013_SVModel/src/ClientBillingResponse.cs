/*
 * Shapes for deserializing a client billing reply with Newtonsoft.Json: an envelope with a data
 * object, a status code and a message, and the data object itself with contact, business and
 * address fields. Each JsonProperty attribute binds its property to a camelCase JSON key. Renaming
 * a C# property therefore keeps the wire format, but changing an attribute string breaks the
 * mapping for that field. The billing address arrives as a nested object, while flat address1,
 * address2, city, state and zip fields sit directly on the data object.
 */
using Newtonsoft.Json;

namespace SVModel
{
    /// <summary>
    /// Envelope of the reply; keys absent from the JSON leave their properties at default, so Data
    /// may be null and Status 0.
    /// </summary>
    public class ClientBillingResponse
    {
        [JsonProperty("data")]
        public ClientBillingModel Data { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
     /// <summary>
     /// Payload of the reply; BillingAddress and the flat Address1 to Zip fields each come from
     /// their own JSON keys and are not merged here.
     /// </summary>
     public class ClientBillingModel
    {
        [JsonProperty("billingEmail")]
        public string BillingEmail { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("middleName")]
        public string MiddleName { get; set; }

        [JsonProperty("billingPhone")]
        public string BillingPhone { get; set; }

        [JsonProperty("billingAddress")]
        public Address BillingAddress { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("federalTaxId")]
        public string FederalTaxId { get; set; }

        [JsonProperty("businessType")]
        public string BusinessType { get; set; }

        [JsonProperty("businessIndustry")]
        public string BusinessIndustry { get; set; }

        [JsonProperty("companyType")]
        public string CompanyType { get; set; }

        [JsonProperty("stockExchange")]
        public string StockExchange { get; set; }

        [JsonProperty("stockTicker")]
        public string StockTicker { get; set; }

        [JsonProperty("websiteURL")]
        public string WebsiteURL { get; set; }

        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("legalName")]
        public string LegalName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("adminEmail")]
        public string AdminEmail { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Nested address object; every field, including lat and long, is a string, so coordinates
        /// are not parsed as numbers here.
        /// </summary>
        public class Address
        {
            [JsonProperty("line4")]
            public string Line4 { get; set; }

            [JsonProperty("line3")]
            public string Line3 { get; set; }

            [JsonProperty("line2")]
            public string Line2 { get; set; }

            [JsonProperty("line1")]
            public string Line1 { get; set; }

            /// <summary>
            /// Bound to the JSON key "long"; the C# name differs only in case, which sidesteps the
            /// keyword.
            /// </summary>
            [JsonProperty("long")]
            public string Long { get; set; }

            [JsonProperty("lat")]
            public string Lat { get; set; }

            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("city")]
            public string City { get; set; }

            [JsonProperty("zip")]
            public string Zip { get; set; }

            [JsonProperty("country")]
            public string Country { get; set; }

            [JsonProperty("state")]
            public string State { get; set; }
        }
    }
}
