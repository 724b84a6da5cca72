/*
 * Pairs a block name with a preformatted time string.
 */
using System;

namespace CymeVel.Model
{
    public class MDCStatus
    {
        public String BlockName { get; set; }

        public String TimeString { get; set; }
    }
}
