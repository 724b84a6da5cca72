using System;

namespace CymeVel.Tools
{
    /// <summary>
    /// This class holds the client time zone. Setting 'ClientTimeZoneId' assigns the local time zone.
    /// </summary>
    public class NowForClient
    {
        private static TimeZoneInfo _ClientTimeZone;

        

        /// <summary>
        /// The assigned value is ignored, and the zone is always set to the machine's local time
        /// zone.
        /// </summary>
        public static string ClientTimeZoneId { set
            {
                _ClientTimeZone = TimeZoneInfo.Local;
            }
        }
    }
}
