/*
 * Wraps a list of RerouteReason entries, each a code with description.
 */
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    public class ATMSGetRerouteReasons
    {
        public List<RerouteReason> RerouteReasons { get; set; }
    }
}
