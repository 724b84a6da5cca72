/*
 * Payload for a message to a recipient, tied to a customer, service date and trip GUID.
 */
using System;

namespace SVModel.WebAPI
{
    public class SimpleMessage
    {
        public int CustomerId { get; set; }
        public DateTime ServiceDate { get; set; }
        public string MessageBody { get; set; }
        public string To { get; set; }
        public Guid TripGuid { get; set; }
    }
}
