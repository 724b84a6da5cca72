/*
 * Carries one message about trips on a run: which trip or trips it concerns, who sent it and from
 * where, and details such as location, odometer, request time, reorder range and message text.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Tools
{
    public class TripMsgInfo
    {
        /// <summary>
        /// Values are explicit, so an unset Source is Desktop (0) and API is 1.
        /// </summary>
        public enum MsgSource
        {
            Desktop = 0 , API = 1
        }

        public Guid TripGUID { get; set; }
        /// <summary>
        /// Holds several trip identifiers next to the single TripGUID.
        /// </summary>
        public List<Guid> TripGUIDList { get; set; }
        public string MsgOriginator { get; set; }
        public int Hash { get; set; }
        public string SubscriptionName { get; set; }
        public int RunId { get; set; }
        public string Extra { get; set; }
        public int ReorderFromEventSeq { get; set; }
        public int ReorderToEventSeq { get; set; }
        public int ServiceId { get; set; }
        public DateTime ServiceDate { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime EventActionTime { get; set; }
        public string UserName { get; set; }
        public string MsgText { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// Nullable, so a message can leave the odometer reading out.
        /// </summary>
        public int? Odometer { get; set; }
        public int VehicleId { get; set; }
        public int MessageId { get; set; }
        public bool WasCancelMsg { get; set; }
        public int DispatchMessageId { get; set; }
        public DateTime? ReqTime { get; set; }
        public string RunName { get; set; }
        public MsgSource Source { get; set; }

    }
}
