/*
 * Wraps a list of CancelReasons entries, one per cancel reason.
 */
using System.Collections.Generic;

namespace CymeVel.Model.LogisticareAPI
{
    public class ATMSGetCancellationReasons
    {
        public List<CancelReasons> CancellationReasons { get; set; }
    }
}
