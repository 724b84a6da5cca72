/*
 * Pairs a heading label with an optional time value.
 */
using System;

namespace CymeVel.Model
{
    public class EventTime
    {
        public String Heading { get; set; }

        public DateTime? Time { get; set; }
    }
}
