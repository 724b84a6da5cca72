/*
 * Data record for a named agreement held as plain and HTML text, with its creation time and
 * author, an active flag and an optional DisableAccessAfter date.
 */
using System;

namespace SVModel
{
    public class Agreements
    {
        public int AgreementId { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public string CreatedBy { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public DateTime? DisableAccessAfter { get; set; }
    }
}
