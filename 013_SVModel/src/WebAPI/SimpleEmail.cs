/*
 * Payload for an email about a customer's trip: recipient, reply-to address, subject and body,
 * tied to a service date and trip GUID.
 */
using System;

namespace SVModel.WebAPI
{
    public class SimpleEmail
    {
        public int CustomerId { get; set; }
        public string ReplyToAddress { get; set; }
        public DateTime ServiceDate { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string ToAddress { get; set; }
        public Guid TripGuid { get; set; }
    }
}
